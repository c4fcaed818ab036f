using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using devx.ctrl;

namespace cyrivo.repository
{
    /// <summary>
    /// ListBoxControl, die vor jedem Auswahlwechsel durch Maus oder Tastatur SelectionChanging fragt; setzt ein
    /// Abonnent Cancel, bleibt die Auswahl. Zwilling von drametro.ctrl.GALVEFENListBox (001).
    /// </summary>
    public class CYRIVOListBox : ListBoxControl
    {
        public event SelectedIndexChanging SelectionChanging;

        protected override ListBoxControlHandler CreateHandler()
        {
            return new CYRIVOListBoxControlHandler(this);
        }

        /// <summary>
        /// Ohne Abonnenten geht der Wechsel immer durch.
        /// </summary>
        internal bool CancelSelectionChanging(int currentIndex, int newIndex)
        {
            if (SelectionChanging == null) return false;
            var e = new CYRIVOListBoxSelectionChangingEventArgs(currentIndex, newIndex);
            SelectionChanging(this, e);
            return e.Cancel;
        }

        /// <summary>
        /// Verschluckt Klick oder Taste, wenn SelectionChanging den Wechsel abbricht.
        /// </summary>
        private class CYRIVOListBoxControlHandler : ListBoxControlHandler
        {
            private readonly CYRIVOListBox _ListBox;

            public CYRIVOListBoxControlHandler(CYRIVOListBox listBox) : base(listBox)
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
                int next;
                switch (e.KeyCode)
                {
                    case Keys.Up: next = _ListBox.SelectedIndex - 1; break;
                    case Keys.Down: next = _ListBox.SelectedIndex + 1; break;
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
}
