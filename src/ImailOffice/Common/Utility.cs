namespace Priveren.Web.Common {
    using System;

    public class Utility
    {
        /// <summary>
        /// Escapes a text to stand inside a quoted javascript string.
        /// </summary>
        public static string HandleJavascriptReservedChars(string text)
        {
            // Backslashes go first, so the ones added for the other characters aren't doubled
            // again. "</" becomes "<\/" so the text can't end a script block.
            return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                .Replace("\r", "\\r").Replace("\n", "\\n").Replace("</", "<\\/");
        }

        /// <summary>
        /// A script block that shows the text in an alert box.
        /// </summary>
        public static string DisplayJavascriptAlert(string text)
        {
            // The text sits between single quotes, hence the escaping.
            return "<script language=\"javascript\">alert('" + HandleJavascriptReservedChars(text) + "');</script>" + Environment.NewLine;
        }
    }
}
