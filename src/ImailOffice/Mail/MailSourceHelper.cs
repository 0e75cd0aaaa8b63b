/*
 * Every user gets an IMAP-backed NimMailSource built from their sign-in data.
 */
namespace Priveren.Web.Mail {

    public class MailSourceHelper
    {
        public static IMailSource GetMailSource(UserData ud)
        {
            return new NimMailSource(ud);
        }
    }
}
