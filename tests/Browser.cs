using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace BackEnd.Tests;

/// <summary>
/// One browser session on the running site (its own cookies): GET a page, post its form back.
/// </summary>
public class Browser
{
    public static readonly string SiteUrl = (Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080").TrimEnd('/') + "/";

    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
    {
        BaseAddress = new Uri(SiteUrl)
    };

    /// <summary>The last response, for its status and Location.</summary>
    public HttpResponseMessage Response { get; private set; }

    public async Task<string> Get(string path)
    {
        Response = await client.GetAsync(path);
        return await Response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Posts the form of <paramref name="html"/> back to <paramref name="path"/> with its current fields, the
    /// given changes, and a click on the ImageButton <paramref name="button"/> (or, for an auto-postback
    /// control, __EVENTTARGET set among the changes and no button).
    /// </summary>
    public async Task<string> PostBack(string path, string html, string button, params (string Name, string Value)[] changes)
    {
        Dictionary<string, string> fields = FormFields(html);
        foreach (var (name, value) in changes) fields[name] = value;
        if (button != null)
        {
            fields[button + ".x"] = "5";
            fields[button + ".y"] = "5";
        }
        Response = await client.PostAsync(path, new FormUrlEncodedContent(fields));
        return await Response.Content.ReadAsStringAsync();
    }

    /// <summary>The fields a browser would send: text and hidden inputs, checked radios, textareas, selected options.</summary>
    public static Dictionary<string, string> FormFields(string html)
    {
        var fields = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
        {
            var attributes = Attributes(input.Value);
            attributes.TryGetValue("type", out string type);
            if (!attributes.ContainsKey("name") || type == "image" || type == "submit") continue;
            if (type == "radio" || type == "checkbox")
            {
                if (attributes.ContainsKey("checked")) fields[attributes["name"]] = attributes.GetValueOrDefault("value", "on");
                continue;
            }
            fields[attributes["name"]] = attributes.GetValueOrDefault("value", "");
        }
        foreach (Match area in Regex.Matches(html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
        {
            fields[Attributes(area.Groups[1].Value)["name"]] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
        }
        foreach (Match select in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            Match selected = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*>");
            if (selected.Success) fields[Attributes(select.Groups[1].Value)["name"]] = Attributes(selected.Value)["value"];
        }
        return fields;
    }

    private static Dictionary<string, string> Attributes(string tag)
    {
        var attributes = new Dictionary<string, string>();
        foreach (Match attribute in Regex.Matches(tag, "([\\w-]+)(?:=\"([^\"]*)\")?"))
        {
            attributes[attribute.Groups[1].Value] = WebUtility.HtmlDecode(attribute.Groups[2].Value);
        }
        return attributes;
    }
}

/// <summary>The site's database through psql, for test data that no page makes.</summary>
public static class Db
{
    public static string Sql(string sql)
    {
        var start = new ProcessStartInfo("psql", ["-h", "127.0.0.1", "-U", "backend", "-d", "backend", "-qtAX", "-v", "ON_ERROR_STOP=1", "-c", sql])
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        start.Environment["PGPASSWORD"] = "backend";
        using Process psql = Process.Start(start);
        string output = psql.StandardOutput.ReadToEnd();
        string error = psql.StandardError.ReadToEnd();
        psql.WaitForExit();
        if (psql.ExitCode != 0) throw new InvalidOperationException(error);
        return output.Trim();
    }

    /// <summary>A tree code that no other test uses.</summary>
    public static string NewCode() => "t" + Guid.NewGuid().ToString("N")[..12];

    /// <summary>Puts a tree into SF_TreeInfo and answers its STI_ID.</summary>
    public static string NewTree(string code, string title = "树", string url = "", int isCheckbox = 0) =>
        Sql($"INSERT INTO SF_TreeInfo(STI_Code,STI_Title,STI_Url,STI_IsCheckbox) VALUES('{code}','{title}','{url}',{isCheckbox}) RETURNING STI_ID");
}
