/*
 * LookUpEdit variant bound to an external list that is loaded from a data file, with its own
 * registered repository item. LoadExternListSource creates the list once a file name is set and
 * raises ExternListCreated, and changing the file afterwards reloads that list. When all of the
 * text is selected, Delete, Backspace or Ctrl+X clears the whole value. The mouse wheel acts only
 * while the popup is open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using cyrivo.helper.list;
using cyrivo.app.list;


namespace devx.ctrl {
	[ToolboxItem(true)]
	[ToolboxBitmap(@"E:\VelraBex\C#\DXv2-Derivate\devx.ctrl\ExternList\ExternListEdit.bmp")]
	[Description("LookUpEdit zum Darstellen externer Listen.")]
	public class ExternListEdit : DevExpress.XtraEditors.LookUpEdit, IExternListEdit {
		string _DataSourceFile;
		int[] _VisibleColumn;
		IExternList _ExternListSource;
		ExternListCreatedEventHandler _ExternListCreatedEventHandler;
		ExternListSearchColumnValuesEventHandler _ExternListSearchColumnValuesEventHandler;
		static ExternListEdit() {
			// Registers the custom repository item once for the type, before any instance exists,
			// so EditorTypeName and Properties resolve to it.
			RepositoryItemExternListEdit.Register();
		}
		/// <summary>
		/// Only stored here. No code in this class reads it.
		/// </summary>
		int _DisplayColumn = 1;
		public ExternListEdit() : base() {
			this.PreviewKeyDown += this.ExternListEdit_PreviewKeyDown;
		}
		public override string EditorTypeName { get { return RepositoryItemExternListEdit.EditorName; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemExternListEdit Properties { get { return base.Properties as RepositoryItemExternListEdit; } }
		[Description("Legt die Datei mit den Listendaten fest.")]
		public string DataSourceFile {
			get { return this._DataSourceFile; }
			set {
				string oldDataSourceFile = this._DataSourceFile;
				this._DataSourceFile = value;
				// Reloads only when a non-empty file was set before, a list exists and the new
				// value is not null. The first assignment never reloads; LoadExternListSource
				// builds the list instead.
				if (!(String.IsNullOrEmpty(oldDataSourceFile))) {
					if (this.ExternList != null) {
						if (value != null) {
							this.ExternList.ReLoad();
						}
					}
				}
			}
		}
		[Description("Legt die editierbare Spalte fest.")]
		public int DisplayColumn {
			get { return this._DisplayColumn; }
			set {
				this._DisplayColumn = value;
			}
		}
		[Description("Legt die anzuzeigenden Spalten fest.")]
		public int[] VisibleColumn {
			get { return this._VisibleColumn; }
			set {
				this._VisibleColumn = value;
			}
		}
		[Description("Eine Liste, die BindableComponent implementiert.")]
		public IExternList ExternList {
			get { return this._ExternListSource; }
			set {
				// Outside the designer, the previous list is disposed before it is replaced. In
				// design mode it is left alone.
				if ((LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime) && (this._ExternListSource != null)) {
					this._ExternListSource.Dispose(true);
				}
				this._ExternListSource = value;
			}
		}
		/// <summary>
		/// Erstellt die externe Liste.
		/// </summary>
		public void LoadExternListSource() {
			// Returns early when there is no file name or a list already exists, so repeated calls
			// build at most one list and raise the event once.
			if (String.IsNullOrEmpty(this.DataSourceFile)) {
				return;
			}
			if (this._ExternListSource != null) {
				return;
			}
			// Goes through the property setter. The old list is null here, so nothing is disposed.
			this.ExternList = new ExternList(this);
			if (this._ExternListSource != null) { this.pRaiseEventExternListCreated(); }
		}
		#region ExternListEdit-Events

		protected override void OnMouseWheel(MouseEventArgs e) {
			// Wheel input is dropped while the popup is closed, so scrolling over the editor
			// leaves it unchanged.
			if (this.IsPopupOpen) {
				base.OnMouseWheel(e);
			} else {
				return;
			}
		}
		#region Bei Löschtaste im SelectedText die alten Werte löschen (sonst würde am Ende noch das ursprüngliche Resultat drangehängt werden).
		private void ExternListEdit_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			if (string.IsNullOrEmpty(this.Text)) {
				return;
			}
			// Acts only when the whole, non-empty text is selected. Partial selections keep normal
			// editing.
			if (this.SelectedText != this.Text) {
				return;
			}
			if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back)) {
				if (this.IsPopupOpen) { this.ClosePopup(); }
				this.EditValue = null;
				e.IsInputKey = false;
				return;
			}
			if (e.Control && e.KeyCode == Keys.X) {
				//Ausschneidne
				Clipboard.SetText(this.Text);
				if (this.IsPopupOpen) { this.ClosePopup(); }
				this.EditValue = null;
				e.IsInputKey = false;
				return;
			}
		}
		#endregion Bei Löschtaste im SelectedText die alten Werte löschen (sonst würde am Ende noch das ursprüngliche Resultat drangehängt werden).
		[Category("Events")]
		public event ExternListCreatedEventHandler ExternListCreated { add { this._ExternListCreatedEventHandler += value; } remove { this._ExternListCreatedEventHandler -= value; } }
		private void pRaiseEventExternListCreated() {
			if (this._ExternListCreatedEventHandler != null) {
				this._ExternListCreatedEventHandler(new ExternListCreatedEventArgs(this._ExternListSource));
			}
		}
		[Category("Events")]
		public event ExternListSearchColumnValuesEventHandler SearchColumnValues { add { this._ExternListSearchColumnValuesEventHandler += value; } remove { this._ExternListSearchColumnValuesEventHandler -= value; } }
		/// <summary>
		/// Internal, so only this assembly raises it. With no subscribers it returns at once.
		/// </summary>
		internal void RaiseEventSearchColumnValues(ExternListSearchColumnValuesEventArgs args) {
			if (this._ExternListSearchColumnValuesEventHandler == null) { return; }
			this._ExternListSearchColumnValuesEventHandler(args);
		}
		#endregion ExternListEdit-Events

	}
}
