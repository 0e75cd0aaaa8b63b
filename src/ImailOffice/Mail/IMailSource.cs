namespace Priveren.Web.Mail {
    using System.Collections;

    /// <summary>
    /// A user's mailbox on the mail server.
    /// </summary>
    public interface IMailSource
    {
        /// <summary>The top-level folders (IMailFolder), each with its subfolders.</summary>
        ArrayList Folders { get; }
        /// <summary>
        /// Gives a folder by name; NimMailSource neither calls the server nor checks that the
        /// folder exists.
        /// </summary>
        IMailFolder GetFolder(string name);
        bool DoesFolderExist(string name);
        void CreateFolder(string name);
    }
}
