/*
 * xUnit tests deserialize JSON with System.Text.Json and check that LauncherSettings leaves absent
 * login and session fields null or false, and that GameManifest keeps file sizes too large for an
 * int.
 */
using System.Text.Json;
using TelleTro;
using TelleTro.Models;
using Xunit;

namespace TelleTro.Tests;

public class JsonTests
{
    [Fact]
    public void SettingsKeepMissingDiscordFieldsNull()
    {
        // The JSON escape "\\" decodes to one backslash, matching the verbatim string in the
        // assertion.
        var s = JsonSerializer.Deserialize<LauncherSettings>("""{"InstallPath":"C:\\Games\\World","Fullscreen":true}""")!;

        Assert.Equal(@"C:\Games\World", s.InstallPath);
        Assert.True(s.Fullscreen);
        Assert.False(s.IsLoggedIn);
        Assert.Null(s.DiscordUserId);
        Assert.Null(s.DiscordUsername);
        Assert.Null(s.DiscordAvatarHash);
        Assert.Null(s.SessionToken);
    }

    [Fact]
    public void ManifestReadsFilesOver2Gb()
    {
        // 5368709120 (5 GiB) exceeds int.MaxValue (2147483647), so Size must hold a 64-bit value.
        var m = JsonSerializer.Deserialize<GameManifest>("""
            {"Version":"1.4.2","Files":[
              {"Path":"game.exe","Hash":"ab12","Size":1024},
              {"Path":"data/world.pak","Hash":"cd34","Size":5368709120}]}
            """)!;

        Assert.Equal("1.4.2", m.Version);
        // Compares element by element, so it passes only if ManifestEntry instances compare equal
        // by their field values.
        Assert.Equal(new[]
        {
            new ManifestEntry("game.exe", "ab12", 1024),
            new ManifestEntry("data/world.pak", "cd34", 5368709120L)
        }, m.Files);
    }
}
