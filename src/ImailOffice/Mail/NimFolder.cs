/*
 * Runs message operations on one IMAP folder, named by its full name. Each operation goes through
 * Open, which gets a fresh signed-in connection from the owning NimMailSource, opens the folder
 * with the access it needs, runs the operation as a delegate, then disposes the connection. UID
 * strings are parsed by Uids inside the delegate, so a malformed set throws ArgumentException
 * before any message is changed.
 */
namespace Priveren.Web.Mail {
    using System;
    using System.Collections;
    using MailKit;
    using MailKit.Net.Imap;
    using MimeKit;

    /// <summary>
    /// A folder of a NimMailSource. Messages are named by their IMAP UIDs: "7", or a set such as "3:5,9".
    /// </summary>
    public class NimFolder : IMailFolder
    {
        /// <summary>
        /// Used here only in Open, to get connections; this class holds no connection between
        /// calls.
        /// </summary>
        private NimMailSource source;
        private string name;
        private ArrayList subFolders;

        public NimFolder(NimMailSource source, string name, ArrayList subFolders)
        {
            this.source = source;
            this.name = name;
            this.subFolders = subFolders;
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>The full name too: the page moves and copies to the name it shows.</summary>
        public string DisplayName
        {
            get { return name; }
        }

        public ArrayList SubFolders
        {
            get { return subFolders; }
        }

        public void DeleteMessage(string seqNoExpr)
        {
            Open(FolderAccess.ReadWrite, delegate(ImapClient client, MailKit.IMailFolder folder)
            {
                // Flagging and then expunging by UID removes only these messages; other messages
                // already flagged as deleted are left in place.
                UniqueIdSet uids = Uids(seqNoExpr);
                folder.AddFlags(uids, MessageFlags.Deleted, true);
                folder.Expunge(uids);
            });
        }

        public void CopyMessage(string destMailbox, string seqNoExpr)
        {
            // Copying leaves the source folder unchanged, so read-only access is enough.
            Open(FolderAccess.ReadOnly, delegate(ImapClient client, MailKit.IMailFolder folder)
            {
                folder.CopyTo(Uids(seqNoExpr), client.GetFolder(destMailbox));
            });
        }

        public void MoveMessage(string destMailbox, string seqNoExpr)
        {
            Open(FolderAccess.ReadWrite, delegate(ImapClient client, MailKit.IMailFolder folder)
            {
                folder.MoveTo(Uids(seqNoExpr), client.GetFolder(destMailbox));
            });
        }

        public MimeMessage GetMessage(string uid)
        {
            MimeMessage message = null;
            // The delegate assigns the captured local, and the result is read only after Open has
            // closed the connection.
            Open(FolderAccess.ReadOnly, delegate(ImapClient client, MailKit.IMailFolder folder)
            {
                message = folder.GetMessage(UniqueId.Parse(uid));
            });
            return message;
        }

        private void Open(FolderAccess access, Action<ImapClient, MailKit.IMailFolder> action)
        {
            // The using block disposes the client even when the action throws, so a failed
            // operation leaves no connection open.
            using(ImapClient client = source.Connect())
            {
                MailKit.IMailFolder folder = client.GetFolder(name);
                folder.Open(access);
                action(client, folder);
            }
        }

        private static UniqueIdSet Uids(string seqNoExpr)
        {
            UniqueIdSet uids;
            // For example, "3:5,9" parses to UIDs 3, 4, 5 and 9, while text such as "abc" fails
            // here.
            if(!UniqueIdSet.TryParse(seqNoExpr, out uids))
            {
                throw new ArgumentException("Not a set of message UIDs: " + seqNoExpr);
            }
            return uids;
        }
    }
}
