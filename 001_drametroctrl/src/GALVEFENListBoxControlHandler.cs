namespace drametro.ctrl
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Fragt vor jedem Auswahlwechsel durch Maus oder Tastatur die GALVEFENListBox, ob er abgebrochen wird;
    /// dann verschluckt er die Eingabe und die Auswahl bleibt.
    /// </summary>
    internal class GALVEFENListBoxControlHandler : ListBoxControlHandler
    {
        private readonly GALVEFENListBox _ListBox;

        public GALVEFENListBoxControlHandler(GALVEFENListBox listBox) : base(listBox)
        {
            _ListBox = listBox;
        }

        public override bool MouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return false;
            return pCancel(_ListBox.IndexFromPoint(e.Location));
        }

        public override bool KeyDown(KeyEventArgs e)
        {
            int current = _ListBox.SelectedIndex;
            int next;
            switch (e.KeyCode)
            {
                case Keys.Up: next = current - 1; break;
                case Keys.Down: next = current + 1; break;
                case Keys.Home: next = 0; break;
                case Keys.End: next = _ListBox.ItemCount - 1; break;
                default: return false;
            }
            return pCancel(Math.Max(0, Math.Min(next, _ListBox.ItemCount - 1)));
        }

        private bool pCancel(int newIndex)
        {
            // kein Eintrag getroffen oder dieselbe Zeile: nichts zu fragen
            if (newIndex < 0 || newIndex == _ListBox.SelectedIndex) return false;
            return _ListBox.CancelSelectionChanging(_ListBox.SelectedIndex, newIndex);
        }
    }
}
