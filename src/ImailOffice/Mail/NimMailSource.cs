/*
 * Signs in to the configured IMAP server as one user and answers questions about that user's
 * folders. Each public member opens its own connection through Connect, does its work and disposes
 * it, so nothing is held between calls. NimFolder objects call back into Connect in the same way.
 * Folder trees are read recursively into NimFolder objects from under the first personal
 * namespace.
 */
namespace Priveren.Web.Mail {
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using MailKit;
    using MailKit.Net.Imap;
    using MailKit.Security;

    /// <summary>
    /// A user's mailbox on the IMAP server that Web.config names (ImapHost, ImapPort), reached over STARTTLS.
    /// Each call opens a connection of its own and closes it.
    /// </summary>
    public class NimMailSource : IMailSource
    {
        private UserData user;

        public NimMailSource(UserData user)
        {
            this.user = user;
        }

        /// <summary>
        /// A connection signed in as the user; AuthenticationException when the server refuses the password.
        /// </summary>
        public ImapClient Connect()
        {
            ImapClient client = new ImapClient();
            // ImapHost and ImapPort must be in appSettings; a missing or non-numeric port makes
            // int.Parse throw before any connection is attempted.
            client.Connect(ConfigurationManager.AppSettings["ImapHost"], int.Parse(ConfigurationManager.AppSettings["ImapPort"]), SecureSocketOptions.StartTls);
            client.Authenticate(user.UserName, user.Password);
            return client;
        }

        public ArrayList Folders
        {
            get
            {
                using(ImapClient client = Connect())
                {
                    // The list is built from plain NimFolder objects, which keep only names,
                    // before the using block disposes the client.
                    return ToFolders(client.GetFolder(client.PersonalNamespaces[0]).GetSubfolders());
                }
            }
        }

        private ArrayList ToFolders(IList<MailKit.IMailFolder> folders)
        {
            ArrayList list = new ArrayList();
            foreach(MailKit.IMailFolder f in folders)
            {
                // Each folder keeps its full name and its own subfolder list, so Archive holds
                // Archive/2024.
                list.Add(new NimFolder(this, f.FullName, ToFolders(f.GetSubfolders())));
            }
            return list;
        }

        public IMailFolder GetFolder(string name)
        {
            // No server call is made here: the folder is not checked to exist, and its subfolder
            // list is empty.
            return new NimFolder(this, name, new ArrayList());
        }

        public bool DoesFolderExist(string name)
        {
            using(ImapClient client = Connect())
            {
                try
                {
                    client.GetFolder(name);
                    return true;
                }
                catch(FolderNotFoundException)
                {
                    return false;
                }
            }
        }

        public void CreateFolder(string name)
        {
            using(ImapClient client = Connect())
            {
                client.GetFolder(client.PersonalNamespaces[0]).Create(name, true);
            }
        }
    }
}
