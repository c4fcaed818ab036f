/*
 * Base form with a right-docked button panel whose buttons are run by a CmdButtonMinister. Derived
 * forms react to the OK and Cancel keys by overriding OnDefaultCmdClicked.
 */
using DevExpress.XtraEditors;
using cyrivo.helper;

namespace devx.ctrl {
	public class CmdButtonXtraForm : DevExpress.XtraEditors.XtraForm {
		#region Vom Designer generiert Teil 1
		protected DevExpress.XtraEditors.PanelControl panelCmdContainer;
		#endregion Vom Designer generiert Teil 1

		private bool _Disposed = false;
		private CmdButtonMinister _CmdButtonMinister;
		public CmdButtonXtraForm() {
			InitializeComponent();
			// Must come after InitializeComponent, because the minister needs the panel and the
			// tooltip controller created there.
			this._CmdButtonMinister = new CmdButtonMinister(this, pDefaultCmdClicked, this.panelCmdContainer, this._ToolTipController);
		}
		private void pDispose(bool disposing) {
			// The flag is set on the first pass, so a second call does nothing, the base dispose
			// included.
			if (!this._Disposed) {
				try {
					if (disposing) {
						if (this._CmdButtonMinister != null) {
							this._CmdButtonMinister.Dispose();
						}
						this._CmdButtonMinister = null;
					}
					this._Disposed = true;
				} finally {
					base.Dispose(disposing);
				}
			}
		}
		public CmdButtonMinister CmdButtonMinister { get { return this._CmdButtonMinister; } }
		private void pDefaultCmdClicked(string key) { OnDefaultCmdClicked(key); }
		/// <summary>
		/// Empty by default. It receives the OK or Cancel key when the visible default button is
		/// clicked.
		/// </summary>
		protected virtual void OnDefaultCmdClicked(string key) {
		}
		#region Vom Designer generiert Teil 2
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) { this.components.Dispose(); }
			this.pDispose(disposing);
		}
		private DevExpress.Utils.ToolTipController _ToolTipController;
		private System.ComponentModel.IContainer components;
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panelCmdContainer = new DevExpress.XtraEditors.PanelControl();
			this._ToolTipController = new DevExpress.Utils.ToolTipController(this.components);
			((System.ComponentModel.ISupportInitialize)(this.panelCmdContainer)).BeginInit();
			this.SuspendLayout();
			// 
			// panelCmdContainer
			// 
			this.panelCmdContainer.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelCmdContainer.Location = new System.Drawing.Point(814, 0);
			this.panelCmdContainer.Name = "panelCmdContainer";
			this.panelCmdContainer.Size = new System.Drawing.Size(196, 651);
			this.panelCmdContainer.TabIndex = 9;
			// 
			// CmdButtonXtraForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1010, 651);
			this.Controls.Add(this.panelCmdContainer);
			this.Name = "CmdButtonXtraForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CmdBarXtraForm";
			((System.ComponentModel.ISupportInitialize)(this.panelCmdContainer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Vom Designer generiert Teil 2 
	}
}
