/*
 * Shows a therapist selection panel that fills a fixed-size dialog, and keeps the panel's chosen
 * therapist after the dialog closes. The closing handler copies the panel's Therapist into the
 * form's Therapist field, so callers read that field once the form has closed.
 */
using drametro.ctrl;
using drametro.helper;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Remoting;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    public class FRMTherapistSelector : XtraForm
    {
        public FRMTherapistSelector()
        {
            InitializeComponent();

            // Returns before the closing handler is attached when running in the designer.
            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode)
                return;

            this.FormClosing += (s, e) =>
            {
                // Runs on every close, whatever the reason, so the field holds the panel's
                // selection at that moment, which may be null.
                Therapist = _TherapistSelectorButtonPanel.Therapist;
            };

        }

        private TherapistSelectorButtonPanel _TherapistSelectorButtonPanel;
        /// <summary>
        /// Stays null until the form closes.
        /// </summary>
        internal LCTherapist Therapist = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._TherapistSelectorButtonPanel = new TherapistSelectorButtonPanel();
            this.SuspendLayout();
            // 
            // _TherapistSelectorButtonPanel
            // 
            this._TherapistSelectorButtonPanel.ButtonPanelWidth = 88;
            this._TherapistSelectorButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TherapistSelectorButtonPanel.Location = new System.Drawing.Point(0, 0);
            this._TherapistSelectorButtonPanel.Name = "_TherapistSelectorButtonPanel";
            this._TherapistSelectorButtonPanel.Size = new System.Drawing.Size(579, 162);
            this._TherapistSelectorButtonPanel.TabIndex = 0;

            // 
            // FRMTherapistSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 162);
            this.Controls.Add(this._TherapistSelectorButtonPanel);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRMTherapistSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Neuen Patienten aufnehmen";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
