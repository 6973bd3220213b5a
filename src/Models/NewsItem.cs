namespace TelleTro.Models
{
    /// <summary>
    /// Immutable news entry; Date is plain text, not a parsed date.
    /// </summary>
    public record NewsItem(string Title, string Date, string Text);
}
