/// <summary>
/// Checks that the gallery page renders the Instagram posts that the background job fetched when
/// the site started.
/// </summary>
[Collection("Site")]
public class GalleryTests(Site site)
{
    [Fact]
    public void GalleryShowsTheFeedThatTheJobFetchedAtStart()
    {
        var html = site.Get("Gallery");
        // The job runs in the background, so the page is fetched again up to 30 times, a second
        // apart, until an article appears.
        for (var tries = 0; !html.Contains("<article>") && tries < 30; tries++, Thread.Sleep(1000))
            html = site.Get("Gallery");
        Assert.Contains("<h3>Fenlebex Grill</h3>", html);
        Assert.Contains("<p>Fresh pasta every morning</p>", html);
        Assert.Contains("<img src=\"https://instagram.example/kitchen.jpg\"", html);
        Assert.Contains("href=\"https://instagram.example/p/family\"><img src=\"https://instagram.example/album-1.jpg\"", html);
        // This compares exact markup, newline and indentation included.
        Assert.Contains("<span>Video</span>\n            <h3>Fenlebex Grill</h3>", html);
    }
}
