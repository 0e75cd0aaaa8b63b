/*
 * Fills a message preview's labels from the signed-in user's mailbox. LoadPreviewPane takes the
 * mail source from the session and fetches the message by UID through NimFolder. It then writes
 * HTML-encoded header and body text, keeping the subject for the hosting page through
 * MessageSubject.
 */
namespace Priveren.Web.Client {
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using Priveren.Web.Mail;
    using MimeKit;

    /// <summary>
    /// The preview pane: the headers and the body of one message.
    /// </summary>
    public class PreviewMsg : System.Web.UI.UserControl
    {
        protected Label lblFrom;
        protected Label lblTo;
        protected Label lblCc;
        protected Label lblDate;
        protected Label lblSubject;
        protected Literal litBody;

        /// <summary>
        /// Stays empty until a message loads, and also when the message has no subject.
        /// </summary>
        private string messageSubject = string.Empty;

        public string MessageSubject
        {
            get { return messageSubject; }
        }

        /// <summary>
        /// Fetches the message with this UID from the folder. Shows nothing while nobody is signed in.
        /// </summary>
        public void LoadPreviewPane(string folder, string seqnum)
        {
            IMailSource ms = (IMailSource)Session["mailSource"];
            if(ms == null)
            {
                return;
            }
            // The cast relies on the session holding a NimMailSource, whose folders are NimFolder.
            MimeMessage message = ((NimFolder)ms.GetFolder(folder)).GetMessage(seqnum);

            messageSubject = message.Subject == null ? string.Empty : message.Subject;
            lblFrom.Text = HttpUtility.HtmlEncode(message.From.ToString());
            lblTo.Text = HttpUtility.HtmlEncode(message.To.ToString());
            lblCc.Text = HttpUtility.HtmlEncode(message.Cc.ToString());
            lblDate.Text = HttpUtility.HtmlEncode(message.Date.ToString());
            lblSubject.Text = HttpUtility.HtmlEncode(messageSubject);
            // The plain-text body is preferred and the HTML body is used only when there is none;
            // either is encoded, so it shows as text.
            litBody.Text = HttpUtility.HtmlEncode(message.TextBody == null ? message.HtmlBody : message.TextBody);
        }
    }
}
