/*
 * Site copies web/ into a temporary folder, points its Web.config at the test database and hosts
 * it in-process in an ASP.NET application domain, once for all tests. Browser sends each request
 * to that host with its cookies and keeps any cookies the answer sets. Page rebuilds from the HTML
 * the form a browser would post, hidden postback state included. A test therefore goes Get, then
 * Click, Post, PostBack or Upload on the Page returned by the step before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace CIP.Tests
{
    /// <summary>
    /// A copy of web/ on the test database, run in-process (one per test run).
    /// </summary>
    public sealed class Site
    {
        private static Site shared;
        public readonly SiteHost Host;
        public readonly string Root;

        public static Site Shared
        {
            // The first access pays for the copy and the host start; every later test shares the
            // same site and application domain.
            get { return shared ?? (shared = new Site()); }
        }

        private Site()
        {
            // The output directory is taken to be five levels below the repository root.
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            Root = Path.Combine(Path.GetTempPath(), "cip-site-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(repo, "web"), "*", SearchOption.AllDirectories))
            {
                // Cuts off the repository root plus the separator, "web" and the next separator,
                // five characters in all: repo/web/Admin.aspx becomes Admin.aspx under Root.
                string target = Path.Combine(Root, file.Substring(repo.Length + 5));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string config = Path.Combine(Root, "Web.config");
            // Everything from Driver= up to the next quote becomes the test connection string; $
            // is doubled because Regex.Replace treats $ in a replacement as a group reference.
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "Driver=[^\"]*", TestDatabase.ConnectionString.Replace("$", "$$")));
            // The test assembly goes into the site's bin so the new application domain can load
            // SiteHost.
            File.Copy(typeof(SiteHost).Assembly.Location, Path.Combine(Root, "bin", "CIP.Tests.dll"), true);
            Host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", Root);
        }
    }

    /// <summary>One answer, with the form it holds.</summary>
    public class Page
    {
        public string Url;
        public SiteResponse Response;
        public string Body { get { return Response.Body; } }

        /// <summary>The values the page's form would post: inputs, checked boxes, text areas, selected options.</summary>
        public Dictionary<string, string> FormValues()
        {
            var values = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Body, "<input([^>]*)>", RegexOptions.IgnoreCase))
            {
                string attrs = m.Groups[1].Value;
                string type = Attr(attrs, "type") ?? "text";
                string name = Attr(attrs, "name");
                // Skips what a browser would not send: unnamed and disabled inputs, unchecked
                // boxes and radios, and every button; Click adds back only the button clicked.
                if (name == null || type == "submit" || Regex.IsMatch(attrs, "\\bdisabled\\b")|| type == "image" || type == "button"
                    || ((type == "checkbox" || type == "radio") && !Regex.IsMatch(attrs, "\\bchecked\\b")))
                    continue;
                // A checked box without a value posts "on", as browsers do.
                values[name] = Attr(attrs, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Body, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
                values[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            foreach (Match m in Regex.Matches(Body, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                // selected may come before or after value, so the two alternatives capture into
                // group 1 or group 2; a list without a selected option posts its first option.
                Match selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                Match first = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                Match chosen = selected.Success ? selected : first;
                if (chosen.Success)
                    values[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(chosen.Groups[1].Success ? chosen.Groups[1].Value : chosen.Groups[2].Value);
            }
            return values;
        }

        /// <summary>The full name of the form field whose name ends with $suffix (the first one).</summary>
        public string Name(string suffix)
        {
            // Form fields carry the WebForms container prefix, so callers give only the last part
            // after $; a missing field throws with the page URL.
            Match m = Regex.Match(Body, "name=[\"']([^\"']*\\$" + Regex.Escape(suffix) + ")[\"']");
            if (!m.Success)
                throw new InvalidOperationException("No field " + suffix + " on " + Url);
            return m.Groups[1].Value;
        }

        private static string Attr(string attrs, string name)
        {
            Match m = Regex.Match(attrs, "\\b" + name + "=(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
            // Accepts double or single quotes and decodes entities; null means the attribute is
            // absent, so callers can choose a default.
            return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }
    }

    /// <summary>A user's browser: keeps the cookies, follows the site's forms.</summary>
    public class Browser
    {
        private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

        /// <summary>A browser signed in as the user (the cookie is minted inside the site's domain).</summary>
        public static Browser SignedIn(string user)
        {
            Browser browser = new Browser();
            browser.AddCookie(Site.Shared.Host.AuthCookie(user));
            return browser;
        }

        private void AddCookie(string setCookie)
        {
            // Only the name=value before the first ';' is kept, dropping cookie attributes; the
            // value is split at the first '=' only, and a later cookie of the same name replaces
            // the earlier one.
            string pair = setCookie.Split(';')[0];
            int eq = pair.IndexOf('=');
            cookies[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1);
        }

        private Page Send(string verb, string url, string body, string contentType)
        {
            string[] parts = url.Split(new[] { '?' }, 2);
            string cookie = string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value).ToArray());
            // The path loses its leading '/' and the query is passed on its own; cookies set by
            // the answer are stored for the next request.
            SiteResponse response = Site.Shared.Host.Process(verb, parts[0].TrimStart('/'), parts.Length > 1 ? parts[1] : "", body, contentType, cookie);
            foreach (string c in response.SetCookies)
                AddCookie(c);
            return new Page { Url = url, Response = response };
        }

        public Page Get(string url)
        {
            return Send("GET", url, null, null);
        }

        /// <summary>Posts the page's form back with some values changed (null removes one), e.g. a clicked button.</summary>
        public Page Post(Page page, Dictionary<string, string> changes)
        {
            Dictionary<string, string> values = page.FormValues();
            foreach (var change in changes)
                if (change.Value == null) values.Remove(change.Key);
                else values[change.Key] = change.Value;
            // Each key and value is percent-escaped and joined with '&', as an
            // application/x-www-form-urlencoded body.
            string body = string.Join("&", values.Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value)).ToArray());
            return Send("POST", page.Url, body, "application/x-www-form-urlencoded");
        }

        /// <summary>Posts the page's form as multipart/form-data with a file and a clicked button.</summary>
        public Page Upload(Page page, string fileField, string fileName, string content, string button)
        {
            // Every form value becomes its own part, then the file part typed text/csv, then the
            // closing boundary; the button is posted with the value "Upload".
            const string boundary = "----cipboundary";
            Dictionary<string, string> values = page.FormValues();
            values[button] = "Upload";
            var body = new System.Text.StringBuilder();
            foreach (var v in values)
                body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + v.Key + "\"\r\n\r\n" + v.Value + "\r\n");
            body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: text/csv\r\n\r\n" + content + "\r\n");
            body.Append("--" + boundary + "--\r\n");
            return Send("POST", page.Url, body.ToString(), "multipart/form-data; boundary=" + boundary);
        }

        /// <summary>Raises a postback event (a link, a sortable header, an auto-postback list), with some fields filled in.</summary>
        public Page PostBack(Page page, string target, params string[] fieldsAndValues)
        {
            // __EVENTTARGET names the control whose postback is raised, as __doPostBack sets it;
            // the argument stays empty.
            var changes = new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", "" } };
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                changes[fieldsAndValues[i]] = fieldsAndValues[i + 1];
            return Post(page, changes);
        }

        /// <summary>Clicks a submit button, with some fields filled in.</summary>
        public Page Click(Page page, string button, params string[] fieldsAndValues)
        {
            var changes = new Dictionary<string, string>();
            string name = "name=[\"']" + Regex.Escape(button) + "[\"']";
            // WebForms tells which button was clicked by its name and value, so the button's value
            // is read from the page, with name and value in either order.
            Match m = Regex.Match(page.Body, "<input[^>]*" + name + "[^>]*value=\"([^\"]*)\"|<input[^>]*value=\"([^\"]*)\"[^>]*" + name);
            if (!m.Success)
                throw new InvalidOperationException("No button " + button + " on " + page.Url);
            changes[button] = WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
            // Field pairs are applied after the button, so a pair can also replace a value already
            // on the form.
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                changes[fieldsAndValues[i]] = fieldsAndValues[i + 1];
            return Post(page, changes);
        }
    }
}
