namespace drametro.ctrl
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Meldungen an den Benutzer: ein Hinweis, oder eine Frage, ob fortgesetzt werden soll.
    /// </summary>
    public static class MsgBox
    {
        private const string Caption = "Online Kalender";

        public static void ShowInformation(string text)
        {
            XtraMessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// TRUE, wenn der Benutzer mit Ja fortsetzt.
        /// </summary>
        public static bool ShowProceed(string text)
        {
            return XtraMessageBox.Show(text + "\r\n\r\nFortsetzen?", Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// TRUE, wenn der Benutzer mit Ja fortsetzt; defaultButton ist die vorgewählte Antwort (Button1: Ja).
        /// </summary>
        public static bool ShowProceed(string text, DefaultButton defaultButton)
        {
            return XtraMessageBox.Show(text + "\r\n\r\nFortsetzen?", Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                defaultButton == DefaultButton.Button2 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }
    }
}
