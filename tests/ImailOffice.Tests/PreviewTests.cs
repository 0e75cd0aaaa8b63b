/*
 * Checks signing in from a message link and the preview that the sign-in leads to, and the error
 * shown for a wrong password.
 */
using System.Text.RegularExpressions;

namespace ImailOffice.Tests;

public class PreviewTests
{
    [Fact]
    public async Task Preview_AfterSignIn_ShowsMessageAndMoveList()
    {
        Mailbox.Create("Archive", "2024");
        // The subject is 80 S characters, a space and 32 hex digits, which makes 113 characters in
        // all.
        var path = Mailbox.Append(out var subject, new string('S', 80));
        var browser = new Browser();
        var logins = Mailbox.Logins().Length;

        Assert.Contains("txtPassword", await browser.Open(path));
        var html = await browser.Post(("txtUser", "demo"), ("txtPassword", "demo"), ("btnLogin", "Sign in"));
        // Only the sign-ins logged since this test began are checked, and each one must be over
        // TLS.
        Assert.All(Mailbox.Logins().Skip(logins), login => Assert.Contains(", TLS,", login));

        // The page is expected to show the first 85 characters followed by an ellipsis.
        var shown = subject.Substring(0, 85) + "...";
        Assert.Matches("<title>\\s*" + Regex.Escape(shown) + "\\s*</title>", html);
        Assert.Contains("<span id=\"lblHeader\">" + shown + "</span>", html);
        Assert.Contains("Alice Sender", html);
        Assert.Contains("Hello from Alice.", html);
        Assert.Contains("<option value=\"Archive\">Archive</option>", html);
        Assert.Contains("<option value=\"Archive/2024\">Archive/2024</option>", html);
        // INBOX must not be offered as a move target.
        Assert.DoesNotContain("<option value=\"INBOX\"", html);
    }

    [Fact]
    public async Task SignIn_WrongPassword_StaysOnForm()
    {
        var html = await new Browser().SignIn(Mailbox.Append(out _), "wrong");

        Assert.Contains("The user name or password is wrong.", html);
        Assert.Contains("txtPassword", html);
    }
}
