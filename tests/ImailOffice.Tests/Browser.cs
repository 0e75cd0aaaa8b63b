using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

// The tests share one site and one mailbox, and some of them restart the site.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ImailOffice.Tests;

/// <summary>A user's browser on the site: its cookies, the page it shows, and posting that page's form.</summary>
public class Browser
{
    /// <summary>
    /// The site must be served here for the tests to run.
    /// </summary>
    readonly HttpClient http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8088/") };
    Uri address;
    public string Html;

    public async Task<string> Open(string path) => await Show(await http.GetAsync(path));

    /// <summary>Posts the page's form: its hidden fields, then the given fields.</summary>
    public async Task<string> Post(params (string Name, string Value)[] fields)
    {
        // Hidden fields carry __VIEWSTATE and __EVENTVALIDATION, which a postback needs.
        var form = Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>").ToDictionary(m => Attribute(m.Value, "name"), m => Attribute(m.Value, "value"));
        // The given fields override hidden ones of the same name, such as __EVENTTARGET.
        foreach (var (name, value) in fields) form[name] = value;
        // Resolved against the page's address, so a relative action posts beside the page shown.
        var action = new Uri(address, Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action"));
        return await Show(await http.PostAsync(action, new FormUrlEncodedContent(form)));
    }

    /// <summary>
    /// Names the control the way ASP.NET's __doPostBack does, e.g. "lnkDelete$_ctl1".
    /// </summary>
    public Task<string> PostBack(string target) => Post(("__EVENTTARGET", target));

    public async Task<string> SignIn(string path, string password = "demo")
    {
        await Open(path);
        // btnLogin's value names the clicked button, so its Click handler runs.
        return await Post(("txtUser", "demo"), ("txtPassword", password), ("btnLogin", "Sign in"));
    }

    /// <summary>Waits until the site has restarted and lost the session (the page asks for sign-in again), then signs in anew.</summary>
    public async Task SignInAfterRestart(string path)
    {
        // Up to 60 tries half a second apart, about 30 seconds. Seeing the sign-in form means the
        // session is gone.
        for (int i = 0; i < 60 && !(await Open(path)).Contains("txtPassword"); i++) await Task.Delay(500);
        await Post(("txtUser", "demo"), ("txtPassword", "demo"), ("btnLogin", "Sign in"));
    }

    /// <summary>Signs in with one Web.config setting changed, runs the test, then puts Web.config back.</summary>
    public static async Task WithSetting(string key, string value, string path, Func<Browser, Task> test)
    {
        // Five levels up from the build output is the repository root.
        var config = Path.Combine(AppContext.BaseDirectory, "../../../../../src/ImailOffice/Web.config");
        // Kept so it can be written back even when the test fails.
        var original = File.ReadAllText(config);
        var browser = new Browser();
        // Signing in before the change lets SignInAfterRestart recognise the restart by the lost
        // session.
        await browser.SignIn(path);
        // Writing Web.config makes ASP.NET restart the application, which drops in-process
        // sessions. Only a setting written exactly as key="…" value="…" is matched.
        File.WriteAllText(config, Regex.Replace(original, $"key=\"{key}\" value=\"[^\"]*\"", $"key=\"{key}\" value=\"{value}\""));
        try
        {
            await browser.SignInAfterRestart(path);
            await test(browser);
        }
        finally
        {
            // Restores the file and waits for a second restart, so the next test sees the original
            // settings.
            File.WriteAllText(config, original);
            await browser.SignInAfterRestart(path);
        }
    }

    async Task<string> Show(HttpResponseMessage response)
    {
        // The address after any redirects, so Post resolves the form's action against the page
        // actually shown.
        address = response.RequestMessage.RequestUri;
        return Html = await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The leading space keeps "name" from matching inside a longer attribute name; a missing
    /// attribute gives empty text.
    /// </summary>
    static string Attribute(string tag, string name) => WebUtility.HtmlDecode(Regex.Match(tag, $" {name}=\"([^\"]*)\"").Groups[1].Value);
}

/// <summary>The demo mailbox, reached over IMAP with STARTTLS, as start.sh serves it.</summary>
public static class Mailbox
{
    /// <summary>
    /// run/ under the repository root, where start.sh keeps the certificate and Dovecot's log.
    /// </summary>
    static readonly string Run = Path.Combine(AppContext.BaseDirectory, "../../../../../run/");
    static readonly X509Certificate2 Server = X509CertificateLoader.LoadCertificateFromFile(Run + "imap.crt");

    public static ImapClient Connect()
    {
        // Accepts the server only when it shows exactly the certificate stored in run/.
        var client = new ImapClient { ServerCertificateValidationCallback = (_, certificate, _, _) => Server.Equals(certificate) };
        client.Connect("127.0.0.1", 10143, SecureSocketOptions.StartTls);
        client.Authenticate("demo", "demo");
        return client;
    }

    /// <summary>Dovecot's log lines of the sign-ins so far.</summary>
    public static string[] Logins() => File.ReadAllLines(Run + "dovecot.log").Where(line => line.Contains("Login: user=<demo>")).ToArray();

    /// <summary>Appends a message with a subject of its own to INBOX and gives the page's path to it.</summary>
    public static string Append(out string subject, string prefix = "Test")
    {
        // A GUID makes the subject unique, so Where finds only this message in the shared mailbox.
        subject = prefix + " " + Guid.NewGuid().ToString("N");
        var message = new MimeMessage();
        message.From.Add(new MailboxAddress("Alice Sender", "alice@example.org"));
        message.To.Add(new MailboxAddress("Demo", "demo@localhost"));
        message.Subject = subject;
        message.Body = new TextPart("plain") { Text = "Hello from Alice." };
        using var client = Connect();
        // The UID from Append is the seqnum the page reads; Value throws when the server reports
        // no UID.
        return "previewmessage.aspx?seqnum=" + client.Inbox.Append(message).Value.Id;
    }

    /// <summary>The folders that hold a message with this subject, in order.</summary>
    public static string[] Where(string subject)
    {
        using var client = Connect();
        // All folders, nested ones too, sorted by name so tests can compare whole arrays.
        return client.GetFolders(client.PersonalNamespaces[0])
            .Where(f => { f.Open(FolderAccess.ReadOnly); return f.Search(SearchQuery.SubjectContains(subject)).Count > 0; })
            .Select(f => f.FullName).Order().ToArray();
    }

    /// <summary>Makes sure the folder Parent/Child is there.</summary>
    public static void Create(string parent, string child)
    {
        using var client = Connect();
        var root = client.GetFolder(client.PersonalNamespaces[0]);
        // Matched by a folder's own name, not its full path; an existing parent is reused.
        var folder = root.GetSubfolders().FirstOrDefault(f => f.Name == parent) ?? root.Create(parent, true);
        if (!folder.GetSubfolders().Any(f => f.Name == child)) folder.Create(child, true);
    }
}
