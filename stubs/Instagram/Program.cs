// Stand-in for the Instagram API, which cannot be reached from here and no longer exists: only the endpoint that
// InstagramPhotosHelper calls, GET /v1/users/self/media/recent/?count=N on 127.0.0.1:8095. It answers with the
// posts of posts.json (read at every request), newest first and no more than count, shaped as the job reads them.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

var listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:8095/v1/users/self/media/recent/");
listener.Start();
while (true)
{
    var context = listener.GetContext();
    int.TryParse(context.Request.QueryString["count"], out var count);
    var posts = JsonNode.Parse(File.ReadAllText("posts.json"))!.AsArray()
        .OrderByDescending(post => (long)post!["created_time"]!)
        .Take(count)
        .Select(post => post!.DeepClone());
    var body = Encoding.UTF8.GetBytes(new JsonObject { ["data"] = new JsonArray(posts.ToArray()) }.ToJsonString());
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(body);
    context.Response.Close();
}
