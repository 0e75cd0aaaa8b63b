namespace Priveren.Web.Common {
    using System;

    /// <summary>
    /// Names the resources that a page's texts are read from (see ResourceText) and when they are applied.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LocalizeAttribute : Attribute
    {
        /// <summary>
        /// PageLoad is the only mode.
        /// </summary>
        public enum LocalizeMode { PageLoad }

        public LocalizeMode Mode;
        /// <summary>
        /// The ResourceManager base name; ResourceText reads it from the assembly holding
        /// ResourceText.
        /// </summary>
        public string ResourceBaseName;
    }
}
