using System.Collections.Generic;

namespace TelleTro.Models
{
    /// <summary>
    /// The news entry as the carousel shows it, with its image URLs.
    /// </summary>
    public sealed record NewsDisplayItem(string Title, string Date, string Text, IReadOnlyList<string> ImageUrls)
        : NewsItem(Title, Date, Text);
}
