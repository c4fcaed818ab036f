/*
 * Login dialog that sends the entered user name and password to a callback passed in by the
 * caller. An empty string back closes the form; any other text becomes a red error message and
 * clears the password. The OK button stays disabled until the trimmed user name has at least two
 * characters. An editor style object is created on Load and disposed through pDispose, which the
 * designer-generated Dispose calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace cyrivo.app
{
    public partial class LoginForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Takes (userName, password) and returns an empty string on success or an error text to
        /// show.
        /// </summary>
        private Func<string, string, string> _LoginCallBack;

        public LoginForm(Func<string, string, string> loginCallBack)
        {
            InitializeComponent();
            _LoginCallBack = loginCallBack;
            pSetInfo(_DefaultInfo);
        }

        private cyrivo.winform.CYRIVOEditorStyleBook _CYRIVOEditorStyle;
        /// <summary>
        /// Called from the designer's Dispose. The finally makes sure base.Dispose runs even if
        /// disposing the style object throws.
        /// </summary>
        private void pDispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_CYRIVOEditorStyle != null) { _CYRIVOEditorStyle.Dispose(); }
                    _CYRIVOEditorStyle = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        private void OK_Click(object sender, EventArgs e)
        {
            // The raw, untrimmed text of both boxes is passed to the callback.
            string myError = _LoginCallBack(UsernameTextBox.Text, PasswordTextBox.Text);
            if (myError != "")
            {
                PasswordTextBox.Text = "";
                pSetErrorInfo(myError);
            }
            else
            {
                Close();
            }
        }

        private void pSetErrorInfo(string error)
        {
            labelInfo.Text = error;
            labelInfo.ForeColor = Color.Red;
        }
        private void pSetInfo(string info)
        {
            labelInfo.Text = info;
            // Resets the colour to the label's own, undoing the red set by pSetErrorInfo.
            labelInfo.ForeColor = UsernameLabel.ForeColor;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            OK.Enabled = false;
            _CYRIVOEditorStyle = new winform.CYRIVOEditorStyleBook(this);
            // logon by typing username and password and pressing enter key
            UsernameTextBox.Focus();
        }

        private string _DefaultInfo = "Bitte melde dich mit deinem Benutzernamen und (optional) dem Passwort an.";

        private void UsernameTextBox_TextChanged(object sender, EventArgs e)
        {
            pSetInfo(_DefaultInfo);
            string myUserName = UsernameTextBox.Text.Trim();
            // Uses the trimmed length, so "ab" enables OK but " a " does not. Any edit also
            // replaces a shown error with the default hint.
            OK.Enabled = myUserName.Length > 1;
        }

        private void PasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            pSetInfo(_DefaultInfo);
        }
    }


}
