// Stand-in for DevExpress (not served by any registry): a bar item that hosts an editor, given by its settings: shown
// as its caption and an editor made for the settings. What the user does in the editor reaches the settings' events
// (EditValueChanged, KeyDown, ButtonClick; sender: the editor) and the item's EditValue; setting EditValue shows it
// in the editor without those events. Check settings show as a check box (CheckEditors).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        readonly List<BaseEdit> _Editors = new List<BaseEdit>();
        readonly List<CheckEdit> _Checks = new List<CheckEdit>();
        object _EditValue;
        bool _Showing;

        public RepositoryItem Edit { get; set; }

        public int EditWidth { get; set; } = 100;

        public int EditHeight { get; set; } = 20;

        /// <summary> Kept; the editor always shows. </summary>
        public bool AutoHideEdit { get; set; } = true;

        public object EditValue
        {
            get { return _EditValue; }
            set
            {
                if (Equals(_EditValue, value)) return;
                _EditValue = value;
                _Showing = true;
                try
                {
                    foreach (BaseEdit editor in _Editors) editor.EditValue = value;
                    foreach (CheckEdit check in _Checks) check.EditValue = value;
                }
                finally { _Showing = false; }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        /// <summary> The editors shown for this item (one per place it shows). </summary>
        public IReadOnlyList<BaseEdit> Editors { get { return _Editors; } }

        /// <summary> The check boxes shown for check settings (one per place it shows). </summary>
        public IReadOnlyList<CheckEdit> CheckEditors { get { return _Checks; } }

        internal override ToolStripItem pCreateToolStripItem()
        {
            if (Edit is RepositoryItemCheckEdit) return pCreateCheck();
            BaseEdit editor = pCreateEditor();
            editor.Width = EditWidth;
            editor.EditValue = _EditValue;
            editor.Location = new Point(TextRenderer.MeasureText(Caption ?? "", SystemFonts.DefaultFont).Width + 4, 0);
            var panel = new Panel { Size = new Size(editor.Right, Math.Max(EditHeight, editor.Height)) };
            panel.Controls.Add(new Label { Text = Caption, AutoSize = true, Location = new Point(0, 3) });
            panel.Controls.Add(editor);
            _Editors.Add(editor);
            return new ToolStripControlHost(panel) { AutoSize = false, Size = panel.Size, ToolTipText = Hint };
        }

        BaseEdit pCreateEditor()
        {
            TextEdit editor = Edit is RepositoryItemDateEdit ? new DateEdit()
                : Edit is RepositoryItemImageComboBox ? new ImageComboBoxEdit()
                : Edit is DevExpress.XtraScheduler.UI.RepositoryItemDuration ? new DevExpress.XtraScheduler.UI.DurationEdit()
                : Edit is RepositoryItemComboBox ? new ComboBoxEdit()
                : Edit is RepositoryItemTimeEdit ? new TimeEdit()
                : Edit is RepositoryItemSpinEdit ? new SpinEdit()
                : Edit is RepositoryItemButtonEdit ? new ButtonEdit() : new TextEdit();
            if (Edit != null) editor.pUseProperties(Edit);
            editor.EditValueChanged += (s, e) =>
            {
                if (_Showing) return;
                _EditValue = editor.EditValue;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                Edit?.pRaiseEditValueChanged(editor);
            };
            editor.KeyDown += (s, e) => Edit?.pRaiseKeyDown(editor, e);
            if (editor is ButtonEdit buttons) buttons.ButtonClick += (s, e) => (Edit as RepositoryItemButtonEdit)?.pRaiseButtonClick(editor, e);
            if (editor is ComboBoxEdit combo) combo.SelectedIndexChanged += (s, e) => { if (!_Showing) (Edit as RepositoryItemComboBox)?.pRaiseSelectedIndexChanged(editor); };
            return editor;
        }

        ToolStripItem pCreateCheck()
        {
            var check = new CheckEdit { Text = ((RepositoryItemCheckEdit)Edit).Caption, AutoSize = true, Checked = _EditValue is bool on && on };
            check.EditValueChanged += (s, e) =>
            {
                if (_Showing) return;
                _EditValue = check.Checked;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                Edit.pRaiseEditValueChanged(check);
            };
            _Checks.Add(check);
            return new ToolStripControlHost(check) { ToolTipText = Hint };
        }
    }
}
