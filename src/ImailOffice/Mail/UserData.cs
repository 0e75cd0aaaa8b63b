namespace Priveren.Web.Mail {
    using System;

    /// <summary>
    /// The signed-in user: the mail account's name and password.
    /// </summary>
    [Serializable]
    public class UserData
    {
        /// <summary>
        /// Serializable, so the session can keep it outside process memory.
        /// </summary>
        public string UserName;
        public string Password;

        public UserData(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }
    }
}
