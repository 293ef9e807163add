/// <summary>
/// Checks two JSON endpoints: branch details, and whether news from an earlier year exists.
/// </summary>
[Collection("Site")]
public class SiteTests(Site site)
{
    [Fact]
    public void BranchDetailsAnswerTheBranchAsJson()
    {
        // Property names keep their C# casing, and every Branch field is included.
        Assert.Equal("""{"branch":{"Id":2,"BrandId":2,"Title":"Aroma Port","Address":"2 Sea Road","Phone":"555-0202"}}""",
            site.Get("Home/getBranchDetails?branchId=2"));
    }

    [Fact]
    public void PreviousNewsExistTellsWhetherNewsFromAnEarlierYearExists()
    {
        Assert.Equal("""{"ok":true}""", site.Post("News/PreviousNewsExist", ("currentYear", DateTime.Now.Year)));
        // Last year has news but no year before it does.
        Assert.Equal("""{"ok":false}""", site.Post("News/PreviousNewsExist", ("currentYear", DateTime.Now.Year - 1)));
    }
}
