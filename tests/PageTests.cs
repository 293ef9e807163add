/*
 * Renders the public pages of the running site against the seeded data and checks texts, order and
 * limits. These cover brands A to Z on the home page, news newest first and grouped by month,
 * capped counts of news, awards and about-us media, brand choice through a cookie, and
 * previous/next news links. Links() pulls out anchor texts, so order can be compared exactly.
 */
using System.Text.RegularExpressions;

[Collection("Site")]
public class PageTests(Site site)
{
    /// <summary>
    /// Returns the text of each anchor whose href starts with prefix, in page order; e.g. '&lt;a
    /// href="/News/Details/3"&gt;New year&lt;/a&gt;' with prefix '/News/Details/' yields 'New
    /// year'.
    /// </summary>
    static string[] Links(string html, string prefix) =>
        Regex.Matches(html, $"href=\"{Regex.Escape(prefix)}[^\"]*\"[^>]*>([^<]*)<").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void HomeShowsItsTextSliderBrandsAtoZAndLimitsNewsAndAwards()
    {
        var html = site.Get("");
        Assert.Contains("Index page text", html);
        Assert.Contains("src=\"/Media/slide.jpg\"", html);
        // Aroma Bistro has Id 2 yet comes first, so the order is alphabetical, not by Id.
        Assert.Equal(["Aroma Bistro", "Zest Grill"], Links(html, "/Brands/Details"));
        // The seeded data yields exactly these three, newest first.
        Assert.Equal(["Spring menu", "Winter fest", "New year"], Links(html, "/News/Details/"));
        // The home page shows the eighth award but not the ninth; the Awards page shows the ninth
        // too.
        Assert.Contains("Award 8.", html);
        Assert.DoesNotContain("Award 9.", html);
    }

    [Fact]
    public void AboutUsShowsAtMostFiveSliderMedia()
    {
        var html = site.Get("AboutUs");
        Assert.Contains("AboutUs page text", html);
        // The fifth medium is shown and the sixth is not.
        Assert.Contains("about5.jpg", html);
        Assert.DoesNotContain("about6.jpg", html);
    }

    [Fact]
    public void AwardsShowsEveryAward() => Assert.Contains("Award 9.", site.Get("Awards"));

    [Fact]
    public void BrandLinksSetTheBrandCookie()
    {
        // The link goes to the bare Details URL; the brand id travels in a brandId cookie set on
        // click.
        Assert.Contains("<a href=\"/Brands/Details\" onclick=\"document.cookie = 'brandId=2; path=/'\">Aroma Bistro</a>", site.Get("Brands"));
    }

    [Fact]
    public void BrandDetailsShowTheCookiesBrandAndItsBranches()
    {
        var request = new HttpRequestMessage(HttpMethod.Get, "Brands/Details");
        request.Headers.Add("Cookie", "brandId=2");
        // A raw request is needed to send the Cookie header.
        var html = site.Http.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        Assert.Contains("A small bistro", html);
        Assert.Equal(["Aroma Port"], Links(html, "/Home/DetailsExtended?brandId=2&amp;branchId=2"));
        // An id in the path works without the cookie.
        Assert.Contains("A small bistro", site.Get("Brands/Details/2"));
        request = new HttpRequestMessage(HttpMethod.Get, "Brands/Details");
        request.Headers.Add("Cookie", "brandId=bistro");
        // A non-numeric cookie gives 404.
        Assert.Equal(404, (int)site.Http.SendAsync(request).Result.StatusCode);
    }

    [Fact]
    public void BranchPageShowsTheBranch()
    {
        var html = site.Get("Home/DetailsExtended?brandId=2&branchId=2");
        Assert.Contains("<h3>Aroma Bistro</h3>", html);
        // This compares exact markup, newlines included.
        Assert.Contains("<h4>Aroma Port</h4>\n<p>2 Sea Road</p>\n<p>555-0202</p>", html);
    }

    [Fact]
    public void NewsGroupsThisYearsNewsByMonthNewestFirst()
    {
        var html = site.Get("News");
        // Each <section> is one month; Skip(1) drops the text before the first one.
        var months = html.Split("<section>").Skip(1).Select(section => Links(section, "/News/Details/"));
        // Only this year's news is listed, newest first both within and across months.
        Assert.Equal([["Quiet news", "Spring menu"], ["Winter fest", "New year", "Chef visit"]], months);
        // Shown because an earlier year has news.
        Assert.Contains("Older news", html);
    }

    [Fact]
    public void NewsFiltersByTopic() => Assert.Equal(["Winter fest", "Chef visit"], Links(site.Get("News?topicId=2"), "/News/Details/"));

    [Fact]
    public void GetYearsNewsShowsThatYearsNews()
    {
        // Posting last year returns that year's news, grouped under month names.
        var html = site.Post("News/GetYearsNews", ("year", DateTime.Now.Year - 1));
        Assert.Contains("June", html);
        Assert.Equal(["Old news"], Links(html, "/News/Details/"));
    }

    [Fact]
    public void NewsDetailsLinkThePreviousAndNextItems()
    {
        // Item 4's neighbours by publish date are items 3 and 5.
        var html = site.Get("News/Details/4");
        Assert.Contains("Music and food", html);
        Assert.Contains("<a href=\"/News/Details/3\">Previous: New year</a>", html);
        Assert.Contains("<a href=\"/News/Details/5\">Next: Spring menu</a>", html);
        // The topic link goes back to the list filtered by that topic.
        Assert.Contains("href=\"/News?topicId=2\">Events<", html);
        // Item 1 has no earlier news, so it has no Previous link.
        Assert.DoesNotContain("Previous:", site.Get("News/Details/1"));
    }

    [Fact]
    public void SearchShowsTheQuery() => Assert.Contains("value=\"pasta\"", site.Get("Search?query=pasta"));

    [Fact]
    public void InquireHasTheThreeForms()
    {
        var html = site.Get("Inquire");
        Assert.Contains("Inquire page text", html);
        Assert.Contains("action=\"/Inquire/SendCareers\" enctype=\"multipart/form-data\"", html);
        Assert.Contains("name=\"Resume\"", html);
        Assert.Contains("name=\"Letter\"", html);
        Assert.Contains("name=\"Complaints\"", html);
        // The Google Maps script is loaded with a key parameter.
        Assert.Contains("maps.googleapis.com/maps/api/js?key=", html);
    }
}
