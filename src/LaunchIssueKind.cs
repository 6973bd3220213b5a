namespace TelleTro;

/// <summary>Typ der ggf. offenen Launcher-Warnung (Installation prüfen, Abhängigkeiten, Crash).</summary>
internal enum LaunchIssueKind
{
    /// <summary>
    /// None means no launcher warning is pending.
    /// </summary>
    None,
    MissingGame,
    OutdatedGame,
    MissingVcRuntime,
    MissingDirectX,
    LaunchFailed
}
