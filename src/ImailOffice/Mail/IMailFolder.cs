namespace Priveren.Web.Mail {
    using System.Collections;

    public interface IMailFolder
    {
        /// <summary>The folder's full name on the server.</summary>
        string Name { get; }
        /// <summary>
        /// Shown to the user; NimFolder returns the full name here too.
        /// </summary>
        string DisplayName { get; }
        /// <summary>
        /// Child folders (IMailFolder), possibly empty.
        /// </summary>
        ArrayList SubFolders { get; }
        /// <summary>Deletes the messages with these UIDs for good.</summary>
        void DeleteMessage(string seqNoExpr);
    }
}
