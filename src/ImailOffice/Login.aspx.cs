namespace Priveren.Web.Client {
    using System;
    using System.Configuration;
    using System.Web.UI.WebControls;
    using Priveren.Web.Mail;
    using MailKit.Security;

    /// <summary>
    /// The start: signs in to the mail account and puts the user, the mail source, the folder
    /// and the user options into the session, then goes back to the preview with the query it came with.
    /// </summary>
    public class Login : System.Web.UI.Page
    {
        protected TextBox txtUser;
        protected TextBox txtPassword;
        protected Label lblError;

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            UserData ud = new UserData(txtUser.Text, txtPassword.Text);
            // Cast to NimMailSource because Connect is not part of IMailSource.
            NimMailSource ms = (NimMailSource)MailSourceHelper.GetMailSource(ud);
            try
            {
                // Signs in once only to check the password. The connection closes at once, since
                // every later call opens its own. Only AuthenticationException is caught; other
                // connection failures propagate.
                ms.Connect().Dispose();
            }
            catch(AuthenticationException)
            {
                lblError.Text = "The user name or password is wrong.";
                // Returns before touching the session, so the user stays on the form.
                return;
            }

            Session["User"] = ud;
            Session["mailSource"] = ms;
            Session["Folder"] = "INBOX";
            // The options are copied from Web.config at sign-in, so a changed setting takes effect
            // only for later sign-ins.
            foreach(string option in new string[] { "confirm_before_delete", "delete_options", "show_preview_message", "compose_in" })
            {
                Session[option] = ConfigurationManager.AppSettings[option];
            }
            // Keeps the query, so the seqnum the user came with still opens that message.
            Response.Redirect("previewmessage.aspx" + Request.Url.Query);
        }
    }
}
