using DevExpress.XtraEditors;

namespace cyrivo.winform.help
{
    /// <summary>
    /// Die Support-Seite des Backstage: die Kontaktdaten des Supports.
    /// </summary>
    public class HelpControl : XtraUserControl
    {
        private UCHelpKontakt _HelpKontakt;

        public HelpControl()
        {
            _HelpKontakt = new UCHelpKontakt { Dock = System.Windows.Forms.DockStyle.Fill, Name = "HelpKontakt" };
            Controls.Add(_HelpKontakt);
        }
    }
}
