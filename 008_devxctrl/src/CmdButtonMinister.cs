/*
 * Stacks command buttons at the bottom of a container panel, from the bottom edge upward, and
 * builds an OK and a Cancel button as soon as it is created, wiring them as the form's
 * AcceptButton and CancelButton. Buttons are kept in a keyed table whose key is also each button's
 * Name, so click handlers can find their entry again. Custom buttons are added hidden. Showing or
 * hiding a button, or changing the height, re-runs the layout, which places only visible buttons.
 * Clicks on the two default buttons go to the owning form through the DefaultCmdClicked callback,
 * but only while that button is visible.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;
using cyrivo.helper.list;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils;


namespace devx.ctrl {
	public class CmdButtonMinister : IDisposable {
		private Control _Container;
		private CmdButtonXtraForm _ParentForm;
		private DevExpress.Utils.ToolTipController _ToolTipController;
		private DefaultCmdClicked _DefaultCmdClicked;
		private bool _Disposed;
		private const int _DistanceFromContainerBorder = 16;
		private const int _DistanceBetweenCmdButton = 12;
		private const int _CmdButtonDefaultHeight = 32;
		/// <summary>
		/// Starts at 32. Changing it through CmdButtonHeight resizes and restacks the visible
		/// buttons.
		/// </summary>
		private int _CmdButtonHeight = _CmdButtonDefaultHeight;
		/// <summary>
		/// The key is the button's Name. The table's position order is the stacking order from the
		/// bottom, and its count gives each new button its TabIndex.
		/// </summary>
		private KeyedList<string, SimpleButton> _CmdButtonTable = new KeyedList<string, SimpleButton>();
		#region Öffentliche Eigenschaften, Methoden etc.
		internal CmdButtonMinister(CmdButtonXtraForm parentForm, DefaultCmdClicked defaultCmdClicked, Control container, DevExpress.Utils.ToolTipController toolTipController) {
			this._Container = container;
			this._ParentForm = parentForm;
			this._DefaultCmdClicked = defaultCmdClicked;
			this._ToolTipController = toolTipController;
			// Runs last so that the container and the form are already stored, since the default
			// buttons need both.
			this.pCreateDefaultCmdButton();
		}
		private void pCreateDefaultCmdButton() {
			SimpleButton sb;
			// OK
			sb = this.pCreateCmdButton(CmdButtonKeyOK, "&Schließen");
			sb.Visible = true;
			sb.Click += this.pDefaultCmd_Click;
			// Enter on the form goes to this button and Esc goes to the Cancel one below. Both
			// share one click handler, which tells them apart by Name.
			this._ParentForm.AcceptButton = sb;
			// Cancel
			sb = this.pCreateCmdButton(CmdButtonKeyCancel, "&Abbrechen (Esc)");
			sb.Visible = true;
			sb.Click += this.pDefaultCmd_Click;
			this._ParentForm.CancelButton = sb;
		}
		private void pDefaultCmd_Click(object sender, EventArgs e) {
			string key = (sender as SimpleButton).Name;
			// The key is passed on only while the matching button is visible.
			if (this.pGetButton(key).Visible) {
				this._DefaultCmdClicked(key);
			}
		}
		public void Dispose() {
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			if (!this._Disposed) {
				try {
					// Only drops references. The buttons stay in the container's Controls
					// collection.
					if (disposing) {
						this._DefaultCmdClicked = null;
						this._CmdButtonTable = null;
						this._Container = null;
						this._ParentForm = null;
						this._ToolTipController = null;
					}
				} finally {
					this._Disposed = true;
				}
			}
		}
		public static string CmdButtonKeyOK = "OK";
		public static string CmdButtonKeyCancel = "Cancel";
		public int CmdButtonHeight {
			get { return this._CmdButtonHeight; }
			set {
				this._CmdButtonHeight = value;
				this.pCmdTakeYourPlaces();
			}
		}
		/// <summary>
		/// Container width less 32, so a 196-pixel-wide panel gives buttons 164 pixels wide.
		/// </summary>
		internal int CmdButtonWidth { get { return this._Container.Width - _CmdButtonDefaultHeight; } }
		#endregion Öffentliche Eigenschaften, Methoden etc.
		#region Eigenschaften, Methoden etc.
		private SimpleButton pGetButton(string key) {
			SimpleButton btn;
			this._CmdButtonTable.TryGetValue(key, out btn);
			return btn;
		}
		/// <summary>
		/// OK and Cancel are reserved for the default buttons, so custom buttons may not use them.
		/// </summary>
		private void pCheckCustomKey(string key) { if (key == CmdButtonKeyCancel || key == CmdButtonKeyOK) { throw new ArgumentException("Unerlaubter Key!"); } }
		public void AddButton(string key, string caption, System.EventHandler clickEventHandler) {
			this.pCheckCustomKey(key);
			// Duplicate keys are refused, because the key is both the table key and the button
			// Name.
			if (this.pGetButton(key) != null) { throw new ArgumentException("Existiert bereits: " + key); }
			SimpleButton btn = this.pCreateCmdButton(key, caption);
			btn.Click += clickEventHandler;
		}
		private SimpleButton pCreateCmdButton(string key, string caption) {
			// TabIndex is the number of buttons created before this one, so tab order follows the
			// order of creation.
			SimpleButton btn = new SimpleButton() { Name = key, Text = caption, TabIndex = this._CmdButtonTable.Count, Visible = false, Size = new Size(this.CmdButtonWidth, this.CmdButtonHeight) };
			this._Container.Controls.Add(btn);
			btn.ToolTipController = this._ToolTipController;
			this._CmdButtonTable.Add(key, btn);
			// Count already includes this button, so it is placed as if every button so far were
			// stacked. With a 651-pixel container and height 32, the first lands at
			// 651-(32+0+16)=603 and the second at 651-(64+12+16)=559.
			btn.Location = new Point(CmdButtonMinister._DistanceFromContainerBorder, this._Container.Height - ((this._CmdButtonTable.Count * this.CmdButtonHeight) + ((this._CmdButtonTable.Count - 1) * CmdButtonMinister._DistanceBetweenCmdButton) + CmdButtonMinister._DistanceFromContainerBorder));
			// Anchoring left, right and bottom keeps the stack on the bottom edge and stretches
			// the width when the container is resized.
			btn.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			return btn;
		}
		public void ChangeButtonVisible(string key, bool visible) {
			// Returns when visibility already matches, so no relayout happens.
			if (this._CmdButtonTable[key].Visible == visible) { return; }
			this._CmdButtonTable[key].Visible = visible;
			this.pCmdTakeYourPlaces();
		}
		public void ChangeButtonEnabled(string key, bool enabled) {
			this._CmdButtonTable[key].Enabled = enabled;
		}
		public void ChangeButtonCaption(string key, string caption) {
			this._CmdButtonTable[key].Text = caption;
		}
		public void ChangeButtonToolTip(string key, string tooltiptext) {
			this._CmdButtonTable[key].ToolTip = tooltiptext;
		}
		/// <summary>
		/// Walks the table in position order and places each visible button upward from 16 pixels
		/// above the container's bottom. The first moves up by one height, each later one by the
		/// height plus the 12-pixel gap, so with height 32 and a 651-pixel container the tops are
		/// 603, 559 and 515. Hidden buttons keep their old place and leave no gap.
		/// </summary>
		private void pCmdTakeYourPlaces() {
			SimpleButton btn;
			int top = this._Container.Height - CmdButtonMinister._DistanceFromContainerBorder;
			int btnCnt = 0;
			for (int i = 0; i < this._CmdButtonTable.Count; i++) {
				btn = this._CmdButtonTable[i].Value;
				if (btn.Visible) {
					btn.Size = new Size(this.CmdButtonWidth, this.CmdButtonHeight);
					Point pt = new Point(_DistanceFromContainerBorder, 0);
					if (btnCnt == 0) {
						top -= (this.CmdButtonHeight);
					} else {
						top -= ((this.CmdButtonHeight) + _DistanceBetweenCmdButton);
					}
					pt.Y = top;
					btn.Location = pt;
					btnCnt++;
				}
			}
		}
		#endregion Eigenschaften, Methoden etc.
	}
}
