/*
 * Posts the preview's move-or-copy form for a freshly appended message. Each test checks the alert
 * the page shows and which folders hold the message afterwards.
 */
namespace ImailOffice.Tests;

public class MoveCopyTests
{
    [Fact]
    public async Task Move_ToSubfolder_LeavesInbox()
    {
        // Ensures the Archive/2024 target exists; existing folders are left alone, so the test can
        // run repeatedly.
        Mailbox.Create("Archive", "2024");
        var browser = new Browser();
        await browser.SignIn(Mailbox.Append(out var subject));

        var html = await browser.Post(("drpMoveToFolder", "Archive/2024"), ("btnMoveMsgMove", "Move"));

        Assert.Contains("alert('Messages have been moved to Archive/2024.');", html);
        Assert.Equal(new[] { "Archive/2024" }, Mailbox.Where(subject));
    }

    [Fact]
    public async Task Copy_ToFolder_KeepsInInbox()
    {
        Mailbox.Create("Archive", "2024");
        var browser = new Browser();
        await browser.SignIn(Mailbox.Append(out var subject));

        var html = await browser.Post(("drpMoveToFolder", "Archive"), ("btnMoveMsgCopy", "Copy"));

        Assert.Contains("alert('Messages have been copied to Archive.');", html);
        // Where sorts the folder names, so Archive is listed before INBOX.
        Assert.Equal(new[] { "Archive", "INBOX" }, Mailbox.Where(subject));
    }
}
