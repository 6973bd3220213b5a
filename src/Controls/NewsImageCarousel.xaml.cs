/*
 * Shows the bound news item's images one at a time, up to four, with previous/next buttons and a
 * counter when there is more than one image. The list is rebuilt from the DataContext when the
 * control loads, when the context changes, or when ApplyUrls is called, and each rebuild starts at
 * the first image. Each image is downloaded into memory, then decoded on the UI thread and
 * assigned to the image element. A flag lets only one download run at a time, and the latest
 * selection is loaded once that download ends.
 */
using TelleTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace TelleTro.Controls;

/// <summary>
/// Kompakter News-Karussell: bis zu 4 Bilder (<see cref="NewsDisplayItem.ImageUrls"/>), Standard-Bild-Downloader.
/// </summary>
public partial class NewsImageCarousel : UserControl
{
    /// <summary>
    /// Changing the height reapplies the current list, which also jumps back to the first image.
    /// The list is copied first because ApplyUrls clears it before it reads its argument.
    /// </summary>
    public static readonly DependencyProperty MaxImageHeightProperty =
        DependencyProperty.Register(
            nameof(MaxImageHeight),
            typeof(double),
            typeof(NewsImageCarousel),
            new PropertyMetadata(120.0, (d, e) =>
            {
                if (d is NewsImageCarousel c && e.NewValue is double h)
                    c.ApplyUrls(c._urls.ToArray(), h);
            }));

    /// <summary>
    /// Holds trimmed, non-blank URLs, at most four of them. _index points into this list while it
    /// is non-empty.
    /// </summary>
    private readonly List<string> _urls = new();
    private int _index;
    private double _maxImageHeight = 120;
    private bool _loading;

    public NewsImageCarousel()
    {
        InitializeComponent();
        DataContextChanged += (_, _) => SyncFromDataContext();
        Loaded += (_, _) => SyncFromDataContext();
    }

    public double MaxImageHeight
    {
        get => (double)GetValue(MaxImageHeightProperty);
        set => SetValue(MaxImageHeightProperty, value);
    }

    private void SyncFromDataContext()
    {
        if (DataContext is NewsDisplayItem it)
            ApplyUrls(it.ImageUrls, MaxImageHeight);
        else
            ApplyUrls(null, MaxImageHeight);
    }

    /// <summary>
    /// For example, five entries with one blank among them give four kept URLs, so both buttons
    /// show and the counter reads "1 / 4". A single URL hides the buttons and leaves the counter
    /// empty, and no URLs collapse the whole control.
    /// </summary>
    public void ApplyUrls(IReadOnlyList<string>? urls, double maxHeight)
    {
        _maxImageHeight = maxHeight;
        _urls.Clear();
        if (urls != null)
        {
            foreach (var u in urls)
            {
                if (!string.IsNullOrWhiteSpace(u))
                    _urls.Add(u.Trim());
            }
        }

        if (_urls.Count > 4)
            _urls.RemoveRange(4, _urls.Count - 4);

        _index = 0;
        DisplayImage.MaxHeight = _maxImageHeight;
        DisplayImage.MaxWidth = double.PositiveInfinity;

        if (_urls.Count == 0)
        {
            RootGrid.Visibility = Visibility.Collapsed;
            DisplayImage.Source = null;
            return;
        }

        RootGrid.Visibility = Visibility.Visible;
        var multi = _urls.Count > 1;
        BtnPrev.Visibility = multi ? Visibility.Visible : Visibility.Collapsed;
        BtnNext.Visibility = multi ? Visibility.Visible : Visibility.Collapsed;
        CounterText.Text = multi ? $"1 / {_urls.Count}" : "";
        _ = LoadCurrentAsync();
    }

    private async Task LoadCurrentAsync()
    {
        // While a download is running, further calls return at once; the URL selected meanwhile is
        // loaded when that download ends.
        if (_urls.Count == 0 || _loading)
            return;
        _loading = true;
        // Kept so the finally block can tell whether the selection moved on during the download.
        var url = _urls[_index];
        try
        {
            // HttpClient außerhalb von BitmapImage: sonst .UriSource+Stream → „Set the CacheOption…“ beim Laden
            byte[] data;
            try
            {
                using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(25) };
                http.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", "MinovikWorldLauncher/1.0 (+https://launcher-home.example)");
                // ConfigureAwait(false) resumes off the UI thread, so every access to the image
                // element below goes through the Dispatcher.
                data = await http.GetByteArrayAsync(url).ConfigureAwait(false);
                await Dispatcher.InvokeAsync(() =>
                {
                    try
                    {
                        var bmp = new BitmapImage();
                        using (var ms = new System.IO.MemoryStream(data))
                        {
                            bmp.BeginInit();
                            bmp.StreamSource = ms;
                            // OnLoad decodes the whole stream during EndInit, so the bitmap stays
                            // usable after the MemoryStream is disposed.
                            bmp.CacheOption = BitmapCacheOption.OnLoad;
                            bmp.EndInit();
                        }

                        bmp.Freeze();
                        DisplayImage.Source = bmp;
                    }
                    catch
                    {
                        DisplayImage.Source = null;
                    }
                });
            }
            catch
            {
                // Any download failure, including the 25-second timeout, clears the image instead
                // of leaving the previous one on screen.
                await Dispatcher.InvokeAsync(() => DisplayImage.Source = null);
            }
        }
        finally
        {
            // This is reset in finally so that later navigation can load again after a failure.
            // A URL selected during the download is loaded now, on the UI thread.
            await Dispatcher.InvokeAsync(() =>
            {
                _loading = false;
                if (_urls.Count > 0 && _urls[_index] != url)
                    _ = LoadCurrentAsync();
            });
        }
    }

    private void BtnPrev_Click(object sender, RoutedEventArgs e)
    {
        // Marks the click as handled so it does not bubble to elements around the carousel.
        e.Handled = true;
        if (_urls.Count <= 1)
            return;
        // Adding the count before the modulo keeps the result non-negative: index 0 of 4 gives (0
        // - 1 + 4) % 4 = 3, shown as "4 / 4".
        _index = (_index - 1 + _urls.Count) % _urls.Count;
        CounterText.Text = $"{_index + 1} / {_urls.Count}";
        _ = LoadCurrentAsync();
    }

    private void BtnNext_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        if (_urls.Count <= 1)
            return;
        // Wraps from the last image back to the first: index 3 of 4 gives 0, shown as "1 / 4".
        _index = (_index + 1) % _urls.Count;
        CounterText.Text = $"{_index + 1} / {_urls.Count}";
        _ = LoadCurrentAsync();
    }
}
