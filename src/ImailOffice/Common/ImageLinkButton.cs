namespace Priveren.Web.Common {
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A toolbar button: an image, then the link that posts back and raises Click.
    /// The link's ID is "_ctl1", so that scripts can post back to "button$_ctl1".
    /// </summary>
    public class ImageLinkButton : Control, INamingContainer
    {
        private Image image = new Image();
        private LinkButton link = new LinkButton();

        public event EventHandler Click;

        public ImageLinkButton()
        {
            // Fixed ID: under INamingContainer the link's UniqueID is this control's ID plus
            // "$_ctl1", such as "lnkDelete$_ctl1", which scripts and tests post back to.
            link.ID = "_ctl1";
            link.Click += new EventHandler(link_Click);
            // Added in this order, so the image renders before the link.
            Controls.Add(image);
            Controls.Add(link);
        }

        public string ImageUrl
        {
            get { return image.ImageUrl; }
            set { image.ImageUrl = value; }
        }

        public string Text
        {
            get { return link.Text; }
            set { link.Text = value; }
        }

        public string ToolTip
        {
            get { return link.ToolTip; }
            // The tooltip doubles as the image's alternate text.
            set { link.ToolTip = value; image.AlternateText = value; }
        }

        /// <summary>
        /// The link's attributes: an onclick that returns false stops the postback.
        /// </summary>
        public System.Web.UI.AttributeCollection Attributes
        {
            get { return link.Attributes; }
        }

        private void link_Click(object sender, EventArgs e)
        {
            // With no handler attached, the postback is ignored.
            if(Click != null)
            {
                // Raised with this control as the sender, not the inner link.
                Click(this, e);
            }
        }
    }
}
