namespace drametro.ctrl
{
    partial class GALVEFENButtonPanelContainer
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this._ToolTipController =
            new DevExpress.Utils.ToolTipController();
            this._BtnPanel = new drametro.ctrl.GALVEFENButtonPanel();
            this.AdornerUIManager = new DevExpress.Utils.VisualEffects.AdornerUIManager();
            this.Guide = new DevExpress.Utils.VisualEffects.Guide();
            ((System.ComponentModel.ISupportInitialize)(this._BtnPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdornerUIManager)).BeginInit();
            this.SuspendLayout();
            //
            // _BtnPanel
            //
            this._BtnPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._BtnPanel.CmdButtonHeight = 30;
            this._BtnPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._BtnPanel.Location = new System.Drawing.Point(634, 0);
            this._BtnPanel.MinimumSize = new System.Drawing.Size(88, 408);
            this._BtnPanel.Name = "_BtnPanel";
            this._BtnPanel.Size = new System.Drawing.Size(88, 408);
            this._BtnPanel.TabIndex = 0;
            this._BtnPanel.ToolTipController = this._ToolTipController;
            //
            // AdornerUIManager
            //
            this.AdornerUIManager.Elements.AddRange(new DevExpress.Utils.VisualEffects.AdornerElement[] {this.Guide});
            this.AdornerUIManager.Owner = this;
            //
            // UCButtonPanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._BtnPanel);
            this.Name = "UCButtonPanel";
            this.Size = new System.Drawing.Size(722, 408);
            ((System.ComponentModel.ISupportInitialize)(this._BtnPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdornerUIManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.Utils.VisualEffects.AdornerUIManager AdornerUIManager;
        private DevExpress.Utils.VisualEffects.Guide Guide;
        protected GALVEFENButtonPanel _BtnPanel;
    }
}
