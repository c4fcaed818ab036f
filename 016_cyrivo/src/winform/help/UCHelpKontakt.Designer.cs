namespace cyrivo.winform.help
{
   partial class UCHelpKontakt {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
         this._InfoLabel = new DevExpress.XtraEditors.LabelControl();
         this._CaptionTop = new devx.ctrl.CYRIVOGroupCaption();
         ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
         this.panelControl1.SuspendLayout();
         this.SuspendLayout();
         //
         // panelControl1
         //
         this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
         this.panelControl1.Controls.Add(this._CaptionTop);
         this.panelControl1.Controls.Add(this._InfoLabel);
         this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panelControl1.Location = new System.Drawing.Point(0, 0);
         this.panelControl1.Name = "panelControl1";
         this.panelControl1.Size = new System.Drawing.Size(681, 469);
         this.panelControl1.TabIndex = 1;
         //
         // _InfoLabel
         //
         this._InfoLabel.AllowHtmlString = true;
         this._InfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this._InfoLabel.Appearance.Options.UseTextOptions = true;
         this._InfoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
         this._InfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
         this._InfoLabel.Location = new System.Drawing.Point(25, 75);
         this._InfoLabel.Name = "_InfoLabel";
         this._InfoLabel.Size = new System.Drawing.Size(631, 16);
         this._InfoLabel.TabIndex = 76;
         this._InfoLabel.Text = "labelControl1";
         //
         // _CaptionTop
         //
         this._CaptionTop.AllowHtmlString = true;
         this._CaptionTop.Appearance.FontSizeDelta = 4;
         this._CaptionTop.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
         this._CaptionTop.Appearance.Options.UseFont = true;
         this._CaptionTop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
         this._CaptionTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
         this._CaptionTop.Dock = System.Windows.Forms.DockStyle.Top;
         this._CaptionTop.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
         this._CaptionTop.LineVisible = true;
         this._CaptionTop.Location = new System.Drawing.Point(0, 0);
         this._CaptionTop.Name = "_CaptionTop";
         this._CaptionTop.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
         this._CaptionTop.Size = new System.Drawing.Size(681, 75);
         this._CaptionTop.TabIndex = 77;
         this._CaptionTop.Text = "Support ist unsere Stärke!  ";
         //
         // UCHelpKontakt
         //
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.panelControl1);
         this.Name = "UCHelpKontakt";
         this.Size = new System.Drawing.Size(681, 469);
         ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
         this.panelControl1.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      private DevExpress.XtraEditors.PanelControl panelControl1;
      private devx.ctrl.CYRIVOGroupCaption _CaptionTop;
      private DevExpress.XtraEditors.LabelControl _InfoLabel;
   }
}
