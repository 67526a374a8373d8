using Xunit;
using System.Net;
using System.Text.RegularExpressions;

// Drives the running site as a browser does: GET a page, then POST its form back with the
// hidden fields, the fields' values and the clicked button, keeping the session cookie.
sealed class Browser
{
    const string Control = "SubjectFacultyMapping1$";
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/"),
    };
    public string Html { get; private set; } = "";
    public string Url { get; private set; } = "";

    public async Task Get(string path) => await Read(await http.GetAsync(path));

    public async Task SignIn(string empCode)
    {
        await Get("Default.aspx");
        await Post("btnSignIn", ("txtEmpCode", empCode));
    }

    // Posts the form as it stands, with the given fields changed (null: left out, as an unticked box).
    public async Task Post(string button, params (string name, string value)[] changes)
    {
        var form = Fields();
        foreach (var (name, value) in changes)
        {
            if (value == null) form.Remove(name); else form[name] = value;
        }
        if (button != null) form[button] = Attribute(Input(button), "value");
        var response = await http.PostAsync(Url, new FormUrlEncodedContent(form));
        await Read(response);
    }

    public Task Click(string id, params (string, string)[] changes) => Post(Name(id), changes);

    public Task Event(string target, params (string, string)[] changes) =>
        Post(null, changes.Append(("__EVENTTARGET", Control + target)).ToArray());

    // The names of the inputs whose id ends with the given one, in page order.
    public List<string> Names(string id) =>
        Regex.Matches(Html, "<input [^>]*name=\"([^\"]*\\$" + id + ")\"").Select(m => m.Groups[1].Value).ToList();

    public string Name(string id, int row = 0) => Names(id)[row];

    public string Input(string name) => Regex.Match(Html, "<input [^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;

    public static string Attribute(string tag, string name) =>
        WebUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);

    public List<string> Options(string id) =>
        Regex.Matches(Regex.Match(Html, "<select name=\"" + Regex.Escape(Control + id) + "\".*?</select>", RegexOptions.Singleline).Value, ">([^<]*)</option>")
            .Select(m => m.Groups[1].Value).ToList();

    // The texts of the labels and cells whose id ends with the given one, in page order.
    public List<string> Texts(string id) =>
        Regex.Matches(Html, "id=\"SubjectFacultyMapping1_(?:[^\"]*_)?" + id + "(?:_\\d+)?\"[^>]*>([^<]*)<")
            .Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();

    public string Text(string id) => Texts(id).FirstOrDefault() ?? "";

    public string Display(string div) =>
        Regex.Match(Html, "id=\"SubjectFacultyMapping1_" + div + "\"[^>]*style=\"display:\\s*(\\w+)").Groups[1].Value;

    public bool Alerted(string message) => Html.Contains("alert('" + message + "')");

    async Task Read(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Url = response.RequestMessage.RequestUri.ToString();
        Html = await response.Content.ReadAsStringAsync();
    }

    // What a browser posts: enabled text and hidden inputs, ticked boxes, each list's selected option.
    Dictionary<string, string> Fields()
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            string tag = input.Value, type = Attribute(tag, "type"), name = Attribute(tag, "name");
            if (tag.Contains("disabled=") || type == "submit" || (type == "checkbox" && !tag.Contains("checked="))) continue;
            form[name] = type == "checkbox" ? "on" : Attribute(tag, "value");
        }
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(select.Value, "<option( selected=\"selected\")? value=\"([^\"]*)\"");
            var chosen = options.FirstOrDefault(o => o.Groups[1].Success) ?? options.FirstOrDefault();
            if (chosen != null) form[select.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
        }
        return form;
    }
}
