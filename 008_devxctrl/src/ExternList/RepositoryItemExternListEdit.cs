using System;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using cyrivo.app.list;

namespace devx.ctrl
{
    /// <summary>
    /// Einstellungen des ExternListEdit. Sobald der Editor seine Liste erstellt hat, zeigt die Auswahl deren Zeilen
    /// (Wert: Spalte 0, Anzeige: DisplayColumn). Ein gewählter Wert geht an ExternList.Value (das gebunden ist) und
    /// meldet die Zeile mit SearchColumnValues; ein neuer Value der Liste erscheint im Editor.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemExternListEdit : RepositoryItemLookUpEdit
    {
        internal const string EditorName = "ExternListEdit";
        private ExternList _ExternList;
        private bool _Transfering;

        /// <summary>
        /// Aus dem statischen Konstruktor des ExternListEdit, also vor dem ersten Editor.
        /// </summary>
        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(ExternListEdit),
                typeof(RepositoryItemExternListEdit), typeof(LookUpEditViewInfo), new ButtonEditPainter(), true, null));
        }

        public override string EditorTypeName { get { return EditorName; } }

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            var edit = OwnerEdit as ExternListEdit;
            if (edit == null) return;
            edit.ExternListCreated += pExternListCreated;
            edit.EditValueChanged += pEditValueChanged;
        }

        private void pExternListCreated(ExternListCreatedEventArgs e)
        {
            if (_ExternList != null) _ExternList.PropertyChanged -= pExternListPropertyChanged;
            _ExternList = e.ExternList as ExternList;
            if (_ExternList == null) return;
            _ExternList.PropertyChanged += pExternListPropertyChanged;
            IExternDataTable table = _ExternList.DataTable;
            ValueMember = table.ValueMember;
            DisplayMember = table.Columns[((ExternListEdit)OwnerEdit).DisplayColumn];
            DataSource = table.DataSource;
            pTransfer(() => OwnerEdit.EditValue = _ExternList.EditValue);
        }

        private void pExternListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value") pTransfer(() => OwnerEdit.EditValue = _ExternList.EditValue);
        }

        private void pEditValueChanged(object sender, EventArgs e)
        {
            if (_ExternList == null) return;
            pTransfer(() => _ExternList.Value = OwnerEdit.EditValue);
            IExternDataTable table = _ExternList.DataTable;
            DataRow row = OwnerEdit.EditValue == null ? null : table.SelectDataRow(OwnerEdit.EditValue) as DataRow;
            ((ExternListEdit)OwnerEdit).RaiseEventSearchColumnValues(
                new ExternListSearchColumnValuesEventArgs(_ExternList, table.Columns, row == null ? new object[0] : row.ItemArray));
        }

        /// <summary>
        /// Überträgt in eine Richtung, ohne dass die Gegenrichtung es zurückspielt.
        /// </summary>
        private void pTransfer(Action transfer)
        {
            if (_Transfering) return;
            _Transfering = true;
            try { transfer(); }
            finally { _Transfering = false; }
        }
    }
}
