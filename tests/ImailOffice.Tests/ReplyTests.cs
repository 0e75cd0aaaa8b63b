/*
 * Checks the script that the reply, reply-all and forward postbacks emit. By default compose opens
 * in the same window, with compose_in set to 0 it opens in a new window, and an alert appears when
 * there is no message.
 */
namespace ImailOffice.Tests;

public class ReplyTests
{
    [Fact]
    public async Task ReplyReplyAllForward_OpenComposeInThisWindow()
    {
        var path = Mailbox.Append(out _);
        var browser = new Browser();
        await browser.SignIn(path);
        // For a path such as previewmessage.aspx?seqnum=42, the UID is 42.
        var uid = path.Split('=')[1];

        foreach (var (action, link) in new[] { ("reply", "lnkReply"), ("replyall", "lnkReplyAll"), ("forward", "lnkForward") })
        {
            // Each postback goes to the inner link of one toolbar button.
            var html = await browser.PostBack(link + "$_ctl1");
            Assert.Contains($"location.href='composemessage.aspx?action={action}&closewindow=true&folder=INBOX&seqnum={uid}';", html);
        }
    }

    [Fact]
    public async Task Reply_WithComposeIn0_OpensNewWindow()
    {
        var path = Mailbox.Append(out _);

        await Browser.WithSetting("compose_in", "0", path, async browser =>
        {
            var html = await browser.PostBack("lnkReply$_ctl1");
            Assert.Contains("window.open('composemessage.aspx?action=reply&closewindow=true&folder=INBOX&seqnum=" + path.Split('=')[1] + "'", html);
        });
    }

    [Fact]
    public async Task Reply_WithNoMessage_Alerts()
    {
        var browser = new Browser();
        // There is no sign-in and no seqnum here, so there is no message to reply to.
        await browser.Open("previewmessage.aspx");

        var html = await browser.PostBack("lnkReply$_ctl1");

        Assert.Contains("alert(\"You must select a message before you can create a reply.\")", html);
    }
}
