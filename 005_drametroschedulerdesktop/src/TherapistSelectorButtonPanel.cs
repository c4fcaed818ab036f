/*
 * Lets the user pick the therapist a new person is recorded for: the combo lists the active
 * therapist resources that grant the user write permission, and one is preselected. The OK button
 * stays enabled only while an LCResource is chosen. Clicking OK or Cancel closes the parent form;
 * only OK fills Therapist.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using drametro.ctrl;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Auswahl der Therapeutin, für die eine neue Person erfasst wird: angeboten werden die Therapeuten, die dem
    /// Benutzer das Schreiben gewähren (vorgewählt die eigene Ressource). OK übernimmt die Auswahl, Abbrechen keine;
    /// beide schließen das Formular.
    /// </summary>
    internal class TherapistSelectorButtonPanel : GALVEFENButtonPanelContainer
    {
        private LabelControl _LabelTherapist;
        private ImageComboBoxEdit _Therapist;

        public TherapistSelectorButtonPanel()
        {
            InitializeComponent();
            ChangeButtonCaption(GALVEFENButtonPanel.CmdButtonKeyOK, "OK");
            ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyOK, "Die Person für diesen Therapeuten erfassen");
            ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyCancel, "Schließen, ohne eine Person zu erfassen");

            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode)
                return;

            // No group caption is passed, so every item's Value is an LCResource.
            ResourceComboBoxInitializer.LoadTherapistResources(_Therapist.Properties, null, PermissionType.Writeable);
            LCTherapist own = LCSession.CurrentSession.CalendarUser.Therapist;
            LCResource ownResource = own == null ? null : LCDBMinister.LCResources.GetLCTherapistResource(own.Oid);
            // Value is typed object, so == compares references. Preselection uses the user's own
            // resource if the list offers it, otherwise the first item, otherwise null when the
            // list is empty.
            _Therapist.EditValue = _Therapist.Properties.Items.Exists(i => i.Value == ownResource) ? ownResource
                                 : _Therapist.Properties.Items.Count > 0 ? _Therapist.Properties.Items[0].Value : null;
            _Therapist.EditValueChanged += (s, e) => pUpdateButton();
            // Sets the OK button's first state, since the handler only fires on later changes.
            pUpdateButton();
        }

        /// <summary>
        /// Der gewählte Therapeut, sobald mit OK geschlossen wurde; sonst null.
        /// </summary>
        internal LCTherapist Therapist { get; private set; }

        protected override void OnButtonClicked(string key)
        {
            try
            {
                // Cancel leaves Therapist null. The finally closes the form even if reading the
                // selection throws.
                if (key == GALVEFENButtonPanel.CmdButtonKeyOK)
                    Therapist = (_Therapist.EditValue as LCResource)?.LCTherapist;
            }
            finally
            {
                (Parent as Form)?.Close();
            }
        }

        private void pUpdateButton()
        {
            // An empty list leaves EditValue null, so OK stays disabled.
            ChangeButtonEnabled(GALVEFENButtonPanel.CmdButtonKeyOK, _Therapist.EditValue is LCResource);
        }

        private void InitializeComponent()
        {
            this._LabelTherapist = new LabelControl();
            this._Therapist = new ImageComboBoxEdit();
            this.SuspendLayout();
            // 
            // _LabelTherapist
            // 
            this._LabelTherapist.Location = new System.Drawing.Point(16, 24);
            this._LabelTherapist.Name = "_LabelTherapist";
            this._LabelTherapist.Text = "Die neue Person wird erfasst für:";
            // 
            // _Therapist
            // 
            this._Therapist.Location = new System.Drawing.Point(16, 52);
            this._Therapist.Name = "_Therapist";
            this._Therapist.Size = new System.Drawing.Size(300, 22);
            this._Therapist.TabIndex = 0;
            // 
            // TherapistSelectorButtonPanel
            // 
            this.Controls.Add(this._Therapist);
            this.Controls.Add(this._LabelTherapist);
            this.Name = "TherapistSelectorButtonPanel";
            this.Size = new System.Drawing.Size(579, 162);
            this.ResumeLayout(false);
        }
    }
}
