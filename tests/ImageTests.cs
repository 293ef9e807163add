/*
 * Drives the image upload, delete and video endpoints through the running site, checking both the
 * answers and the files left under src/Media. Png is 16 random bytes rather than a real image, so
 * the endpoints are shown to judge an upload by its file name's extension. Counting the files in
 * src/Media before and after a rejected upload shows that nothing was written.
 */
using System.Text.Json;

[Collection("Site")]
public class ImageTests(Site site)
{
    /// <summary>
    /// A new Guid's bytes differ on every run, so a downloaded file can only match an upload from
    /// this run.
    /// </summary>
    static readonly Upload Png = new("photo.png", Guid.NewGuid().ToByteArray());

    static JsonElement Json(string json) => JsonDocument.Parse(json).RootElement;

    [Fact]
    public void SoloUploadSavesTheFileAndAddsItToTheHomeSlider()
    {
        // With addToBase, the saved file is also expected in the home page slider.
        var answer = Json(site.Post("Image/SoloUpload", ("file", Png), ("addToBase", true)));
        var path = answer.GetProperty("imgPath").GetString();
        Assert.Equal(Png.Bytes, site.Http.GetByteArrayAsync(path).Result);
        Assert.Contains($"src=\"{path}\"", site.Get(""));
        // A post without a file answers success false.
        Assert.Equal("""{"success":false}""", site.Post("Image/SoloUpload"));
        var media = Directory.GetFiles(Path.Combine(Site.Root, "src/Media")).Length;
        Assert.Contains("Wrong file extension!", site.Post("Image/SoloUpload", ("file", new Upload("page.html", Png.Bytes))));
        Assert.Equal(media, Directory.GetFiles(Path.Combine(Site.Root, "src/Media")).Length);
    }

    [Fact]
    public void AppFormUploadSavesPdfsOnly()
    {
        // Any bytes pass as a pdf; only the name matters.
        var path = Json(site.Post("Image/AppFormUpload", ("file", new Upload("form.pdf", Png.Bytes)))).GetProperty("imgPath").GetString();
        Assert.Equal(Png.Bytes, site.Http.GetByteArrayAsync(path).Result);
        var media = Directory.GetFiles(Path.Combine(Site.Root, "src/Media")).Length;
        Assert.Contains("Wrong file extension!", site.Post("Image/AppFormUpload", ("file", Png)));
        Assert.Equal(media, Directory.GetFiles(Path.Combine(Site.Root, "src/Media")).Length);
    }

    [Fact]
    public void EditorUploadCallsTheEditorBackWithTheFilesAddress()
    {
        var script = site.Post("Image/EditorUpload", ("CKEditorFuncNum", 7), ("upload", Png));
        // The posted CKEditorFuncNum comes back as callFunction's first argument; the saved file
        // gets a new hex name that keeps .png.
        Assert.Matches(@"^<script>window.parent.CKEDITOR.tools.callFunction\(7, '/Media/[-0-9a-f]+\.png'\);</script>", script);
        // A wrong type answers an empty body.
        Assert.Empty(site.Post("Image/EditorUpload", ("CKEditorFuncNum", 7), ("upload", new Upload("page.html", Png.Bytes))));
    }

    [Fact]
    public void DeleteRemovesTheMediaAndItsFile()
    {
        var answer = Json(site.Post("Image/SoloUpload", ("file", Png), ("addToBase", true)));
        var path = answer.GetProperty("imgPath").GetString();
        // The id in the upload answer names the Media row to delete.
        site.Post("Image/Delete", ("id", answer.GetProperty("id").GetInt64()));
        Assert.DoesNotContain(path, site.Get(""));
        // The file itself must be gone, not only the slider entry.
        Assert.Equal(404, (int)site.Http.GetAsync(path).Result.StatusCode);
    }

    [Fact]
    public void AddVideoByUrlAddsTheVideoWithItsYouTubeThumbnail()
    {
        var url = "https://www.youtube.com/watch?v=Fen1ebex&t=42s";
        var answer = Json(site.Post("Image/AddVideoByURL", ("url", url)));
        // The thumbnail uses only the v parameter; '&t=42s' is dropped.
        Assert.Equal("https://img.youtube.com/vi/Fen1ebex/0.jpg", answer.GetProperty("imgUrl").GetString());
        // The home page keeps the full URL, with & encoded as &amp;.
        Assert.Contains("href=\"https://www.youtube.com/watch?v=Fen1ebex&amp;t=42s\"", site.Get(""));
    }
}
