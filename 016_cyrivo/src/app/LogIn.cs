/*
 * Shows the login dialog modally over the given form, with a callback that checks the credentials
 * through UserMinister. The callback returns an empty string on success and an error text
 * otherwise.
 */
using System.Windows.Forms;
using cyrivo.app.core;
using cyrivo.security;
using cyrivo.winform;

namespace cyrivo.app
{
    public class LogIn
    {
        public void DoLogIn(CYRIVORibbonForm form)
        {
            LoginForm myLogIn = new LoginForm(pTryLogin);
            myLogIn.ShowDialog(form);
        }

        private string pTryLogin(string userName, string userPwd)
        {
            try
            {
                UserMinister.Login(userName, userPwd);
            }
            catch (UserMinisterException e)
            {
                return e.Message;
            }

            // Login can return without throwing and still leave the user unauthenticated; that
            // case gets this generic text.
            if (!UserMinister.IsAuthenticated)
            { return "Der Benutzername und/oder das Passwort sind falsch!"; }

            return "";
        }


    }
}
