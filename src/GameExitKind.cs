using System.Windows;

namespace TelleTro;

/// <summary>
/// Classifies how the game process ended.
/// </summary>
public enum GameExitKind
{
    /// <summary>Exit ohne bekanntes Crash-Muster → Nutzer hat regulär geschlossen.</summary>
    UserClosed,
    /// <summary>Exit mit Crash-Indikatoren.</summary>
    Crash,
    /// <summary>Fallback (Programm stillschweigend).</summary>
    Unclear
}
