/*
 * Checks deleting from the preview through postbacks to the delete toolbar link. It runs once with
 * default settings and once with delete_options set to 1, and verifies each outcome by searching
 * the mailbox over IMAP.
 */
using MailKit;

namespace ImailOffice.Tests;

public class DeleteTests
{
    /// <summary>
    /// The postback target is the delete button's inner link: the container name joined with the
    /// fixed _ctl1 ID.
    /// </summary>
    const string DeleteKey = "lnkDelete$_ctl1";

    [Fact]
    public async Task Delete_MovesToDeleted_CreatingItFirst()
    {
        using (var client = Mailbox.Connect())
        {
            // Removing Deleted first means the first delete has to create that folder; if the
            // folder is already absent, the error is ignored.
            try { client.GetFolder("Deleted").Delete(); }
            catch (FolderNotFoundException) { }
        }
        var first = Mailbox.Append(out var firstSubject);
        var second = Mailbox.Append(out var secondSubject);
        var browser = new Browser();

        var html = await browser.SignIn(first);
        Assert.Contains("return confirm(&#39;Are you sure you want to delete this message?&#39;);", html);
        html = await browser.PostBack(DeleteKey);
        Assert.Contains("location.replace(\"FolderList.aspx\")", html);
        Assert.Equal(new[] { "Deleted" }, Mailbox.Where(firstSubject));

        await browser.Open(second);
        html = await browser.PostBack(DeleteKey);
        Assert.Contains("updateFolderCount('Deleted', 0, 1)", html);
        Assert.Contains("window.close();", html);
        Assert.Equal(new[] { "Deleted" }, Mailbox.Where(secondSubject));
    }

    [Fact]
    public async Task Delete_WithDeleteOptions1_RemovesFromServer()
    {
        var path = Mailbox.Append(out var subject);

        await Browser.WithSetting("delete_options", "1", path, async browser =>
        {
            await browser.PostBack(DeleteKey);
            Assert.Empty(Mailbox.Where(subject));
        });
    }
}
