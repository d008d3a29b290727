/*
 * Starts the web site once for the site collection and gives tests two helpers. Site copies src to
 * a fresh temp directory without its database and runs start.sh on a free local port. It waits
 * until login.aspx answers, runs SQL on the copy's kehu.db through sqlite3, logs in new users, and
 * on Dispose stops the server and deletes the copy. Browser keeps its own cookie session and posts
 * forms as ASP.NET WebForms expects, rebuilding each form from the last page it read.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace CustomerManagement.Tests
{
    // The site started as README starts it, on a copy of src/ with a database of its own.
    public class Site : IDisposable
    {
        public readonly string Url;
        private readonly string dir;
        private readonly Process server;

        public Site()
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the test binaries to the first directory holding start.sh, taken as
            // the repository root.
            while (!File.Exists(Path.Combine(root, "start.sh")))
            {
                root = Path.GetDirectoryName(root);
            }
            dir = Path.Combine(Path.GetTempPath(), "cm-test-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(root, "src"), dir);
            File.Delete(Path.Combine(dir, "App_Data", "kehu.db"));
            // Binding to port 0 lets the system pick a free port, which is then released so the
            // server can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            server = Process.Start(new ProcessStartInfo("bash", new[] { Path.Combine(root, "start.sh"), port.ToString(), dir }));
            // Polls every 500 ms, and any status below 500, including the redirect login.aspx
            // gives, counts as started. Connection failures are ignored until try 120, about a
            // minute, after which the exception escapes. A 5xx at that point throws instead.
            for (int i = 0; ; i++)
            {
                try
                {
                    if ((int)new Browser(this).Send(HttpMethod.Get, "login.aspx", null).StatusCode < 500) break;
                }
                catch (HttpRequestException) when (i < 120) { }
                if (i >= 120) throw new Exception("the site did not start");
                Thread.Sleep(500);
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string sub in Directory.GetDirectories(from))
            {
                if (Path.GetFileName(sub) != "obj") Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
            }
        }

        // Runs SQL on the site's database; returns what sqlite3 prints.
        public string Sql(string sql)
        {
            // In sqlite3's default output, columns are joined by | and rows by new lines, and Trim
            // drops the final line break.
            Process p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(dir, "App_Data", "kehu.db"), sql }) { RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return output;
        }

        // A user of its own, logged in.
        public Browser User(string name, string bumen = "销售部")
        {
            // Quotes in the name are doubled for SQL, but bumen is inserted as given.
            Sql("insert into usertab(useName,usepass,isou,bumen) values('" + name.Replace("'", "''") + "','pw',1,'" + bumen + "')");
            Browser browser = new Browser(this);
            Assert.Contains("登陆成功", browser.Login(name, "pw"));
            return browser;
        }

        public void Dispose()
        {
            // kill sends SIGTERM to the bash process running start.sh. If it has not ended within
            // 10 s, Kill(true) ends it along with its child processes.
            Process.Start("kill", server.Id.ToString()).WaitForExit();
            if (!server.WaitForExit(10000)) server.Kill(true);
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Every class marked [Collection("site")] shares one Site, and xUnit runs those classes one
    /// after another. Tests therefore rely on distinct user and customer names.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    // A visitor with its own session, posting forms as a browser does.
    public class Browser
    {
        private readonly HttpClient http;
        public string Html = "";

        public Browser(Site site)
        {
            // Cookies keep the ASP.NET session between requests, and redirects are not followed so
            // tests can see them.
            http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.Url) };
            http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36");
        }

        public HttpResponseMessage Send(HttpMethod method, string url, Dictionary<string, string> form)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, url);
            if (form != null) request.Content = new FormUrlEncodedContent(form);
            HttpResponseMessage response = http.Send(request);
            Html = response.Content.ReadAsStringAsync().Result;
            return response;
        }

        public string Get(string url)
        {
            Send(HttpMethod.Get, url, null);
            return Html;
        }

        // Posts the page last read back to url, with its fields as they stand and the given ones.
        public string Post(string url, params string[] fields)
        {
            Send(HttpMethod.Post, url, Form(fields));
            return Html;
        }

        public Dictionary<string, string> Form(params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Only hidden, text and password inputs are collected. Checkboxes and buttons must be
            // passed in fields, as a browser sends only the button that was clicked.
            foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            {
                string type = Attr(input.Value, "type"), name = Attr(input.Value, "name");
                if (name != null && (type == "hidden" || type == "text" || type == "password"))
                    form[name] = WebUtility.HtmlDecode(Attr(input.Value, "value") ?? "");
            }
            foreach (Match select in Regex.Matches(Html, "<select [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                // With no selected option, the first option's value is sent, as a browser does.
                if (!option.Success) option = Regex.Match(select.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
                form[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            // fields alternate name and value, and they override what the page held.
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            return form;
        }

        // Clicks a LinkButton (or any __doPostBack target) named by its UniqueID.
        public string Click(string url, string target, string argument = "")
        {
            return Post(url, "__EVENTTARGET", target, "__EVENTARGUMENT", argument);
        }

        // The first load of login.aspx goes to regin.aspx; the form rendered after a first post is submitted.
        public string Login(string name, string password)
        {
            Send(HttpMethod.Post, "login.aspx", new Dictionary<string, string> { { "__VIEWSTATE", "" } });
            // ASP.NET recognises an ImageButton click by its .x and .y coordinates.
            return Post("login.aspx", "TextBox1", name, "TextBox2", password, "ImageButton1.x", "5", "ImageButton1.y", "5");
        }

        // The grid row with a cell that holds text.
        public string Row(string text)
        {
            // text is inserted into the pattern unescaped and must fill a whole cell. The tempered
            // group keeps the match from starting in an earlier row.
            return Regex.Match(Html, "<tr>(?:(?!</tr>).)*<td>" + text + "</td>.*?</tr>", RegexOptions.Singleline).Value;
        }

        // The UniqueID of a control in that row, to click.
        public string InRow(string text, string control)
        {
            return Regex.Match(Row(text), @"GridView1\$ctl\d+\$" + control).Value;
        }

        private static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }
    }
}
