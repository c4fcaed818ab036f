using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Dialog für einen neuen Patienten-Termin an der Zellauswahl des Kalenders: Therapeut, Raum, Betreff und
    /// Person(en) im AddAppmtButtonPanel; "Neuer Termin" speichert, beide Schaltflächen schließen den Dialog.
    /// </summary>
    internal class FRMAddWorkAppointment : XtraForm
    {
        private AddAppmtButtonPanel _AddAppmtButtonPanel;

        public FRMAddWorkAppointment()
        {
            InitializeComponent();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape schließt, außer eine Auswahlliste von Therapeut oder Raum ist offen.
            if (keyData == Keys.Escape && !_AddAppmtButtonPanel.IsPopUpOpen)
            {
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void InitializeComponent()
        {
            this._AddAppmtButtonPanel = new AddAppmtButtonPanel();
            this.SuspendLayout();
            // 
            // _AddAppmtButtonPanel
            // 
            this._AddAppmtButtonPanel.Dock = DockStyle.Fill;
            this._AddAppmtButtonPanel.Name = "_AddAppmtButtonPanel";
            this._AddAppmtButtonPanel.TabIndex = 0;
            // 
            // FRMAddWorkAppointment
            // 
            this.ClientSize = new System.Drawing.Size(857, 602);
            this.Controls.Add(this._AddAppmtButtonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRMAddWorkAppointment";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Neuer Termin";
            this.ResumeLayout(false);
        }
    }
}
