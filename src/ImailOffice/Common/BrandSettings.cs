/*
 * Adds a stylesheet link for the brand's CSS to a page's head. It adds to page.Header, so it works
 * only on pages whose head element is a server control.
 */
namespace Priveren.Web.Common {
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class BrandSettings
    {
        public const string StyleSheet = "styles/brand.css";

        /// <summary>
        /// Registers the brand's stylesheet in the page's head.
        /// </summary>
        public static void BrandPage(Page page)
        {
            HtmlLink link = new HtmlLink();
            // The relative href is resolved against the URL of the page that includes it.
            link.Href = StyleSheet;
            link.Attributes.Add("rel", "stylesheet");
            link.Attributes.Add("type", "text/css");
            page.Header.Controls.Add(link);
        }
    }
}
