/*
 * One instance serves every test class in the Site collection and gives them GET and multipart
 * POST helpers against the running site. It is created before the first of those tests and
 * disposed after the last. Paths in the tests are relative to Http's base address.
 */
using System.Diagnostics;

// Resets the database from the schema and data.sql, starts ./run.sh, waits for the site and stops it all at the end.
public sealed class Site : IDisposable
{
    /// <summary>
    /// Four levels up from the test output folder is the repository root.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly HttpClient Http = new() { BaseAddress = new Uri("http://127.0.0.1:8080/"), Timeout = TimeSpan.FromMinutes(5) };
    readonly Process run;

    public Site()
    {
        var db = Path.Combine(Root, "src/App_Data/Fenlebex.db");
        // Deleting first makes the scripts build the database from nothing.
        File.Delete(db);
        foreach (var sql in new[] { "src/App_Data/schema.sql", "tests/data.sql" })
            Process.Start("sqlite3", [db, ".read " + Path.Combine(Root, sql)]).WaitForExit();
        run = Process.Start(Path.Combine(Root, "run.sh"));
        for (var deadline = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
        {
            // Any success status means the site is up. A refused connection surfaces from .Result
            // as an AggregateException and is retried a second later.
            try { if (Http.GetAsync("Home/getBranchDetails?branchId=0").Result.IsSuccessStatusCode) return; } catch (AggregateException) { }
            // Gives up after five minutes, or at once if run.sh has already exited.
            if (DateTime.Now > deadline || run.HasExited)
            {
                Dispose();
                throw new TimeoutException("the site did not start");
            }
        }
    }

    public string Get(string path) => Http.GetStringAsync(path).Result;

    public string Post(string path, params (string Name, object Value)[] fields)
    {
        // Upload values become file parts that carry their file name; any other value is sent as
        // its ToString text, e.g. ('year', 2024) posts '2024'.
        var form = new MultipartFormDataContent();
        foreach (var (name, value) in fields)
            if (value is Upload file)
                form.Add(new ByteArrayContent(file.Bytes), name, file.FileName);
            else
                form.Add(new StringContent(value.ToString()), name);
        // The body is returned whatever the status code, so callers can assert on error text.
        return Http.PostAsync(path, form).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// Kill(true) ends the whole process tree that run.sh started.
    /// </summary>
    public void Dispose() => run.Kill(true);
}

public record Upload(string FileName, byte[] Bytes);

/// <summary>
/// Ties the 'Site' name to this fixture, so the classes marked with it share one Site and xUnit
/// does not run them in parallel.
/// </summary>
[CollectionDefinition("Site")]
public class SiteCollection : ICollectionFixture<Site>;
