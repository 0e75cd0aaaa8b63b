namespace Priveren.Web.Resources {
    using System;
    using System.Collections;
    using System.Resources;
    using System.Web;
    using Priveren.Web.Common;

    /// <summary>
    /// The texts of the current page, read from the resources that its Localize attribute names.
    /// </summary>
    public class ResourceText
    {
        /// <summary>
        /// One ResourceManager per base name, shared by all requests; Synchronized guards
        /// concurrent writes.
        /// </summary>
        private static Hashtable managers = Hashtable.Synchronized(new Hashtable());

        public static string GetString(string key)
        {
            // The current handler's type must carry a Localize attribute.
            LocalizeAttribute la = (LocalizeAttribute)Attribute.GetCustomAttribute(HttpContext.Current.Handler.GetType(), typeof(LocalizeAttribute));
            ResourceManager rm = (ResourceManager)managers[la.ResourceBaseName];
            if(rm == null)
            {
                rm = new ResourceManager(la.ResourceBaseName, typeof(ResourceText).Assembly);
                managers[la.ResourceBaseName] = rm;
            }
            // Null when the key is missing.
            return rm.GetString(key);
        }

        /// <summary>
        /// The name shown for a special folder such as INBOX (resource "Folder_" + name); other folders keep their name.
        /// </summary>
        public static string GetSpecialFolderName(string folderName)
        {
            // Example: "INBOX" looks up "Folder_INBOX"; without that resource, "INBOX" itself is
            // shown.
            string name = GetString("Folder_" + folderName);
            return name == null ? folderName : name;
        }
    }
}
