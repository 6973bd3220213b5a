/*
 * Immutable records for a versioned manifest listing files by path, hash and size.
 */
using System.Collections.Generic;

namespace TelleTro.Models
{
    public sealed record ManifestEntry(string Path, string Hash, long Size);
    public sealed record GameManifest(string Version, List<ManifestEntry> Files);
}
