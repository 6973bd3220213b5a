/*
 * Plain mutable settings: install location, display mode and Discord sign-in details, all without
 * defaults or checks.
 */
using System.Text.Json;

namespace TelleTro
{
    public class LauncherSettings
    {
        public string InstallPath { get; set; }
        public bool Fullscreen { get; set; }

        // Discord fields
        public bool IsLoggedIn      { get; set; }
        public string DiscordUserId   { get; set; }
        public string DiscordUsername { get; set; }
        public string DiscordAvatarHash { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public string SessionToken { get; set; }
    }
}
