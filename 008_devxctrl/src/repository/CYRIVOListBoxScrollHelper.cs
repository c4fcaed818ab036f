/*
 * Watches a ListBoxControl's TopIndex and raises VScroll once per change. After paints, wheel
 * moves, mouse-up, key-up and selection changes it compares TopIndex with the last value it saw.
 * Nothing is reported until ListBox is set, and setting it to null or disposing unhooks every
 * handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace cyrivo.repository
{
    /// <summary>
    /// Meldet mit VScroll, wenn die oberste sichtbare Zeile der ListBox wechselt (Mausrad, Tasten, Scrollbalken),
    /// damit ein darübergelegter Editor seiner Zeile folgen kann.
    /// </summary>
    public class CYRIVOListBoxScrollHelper : Component
    {
        private ListBoxControl _ListBox;
        private int _TopIndex;

        public event ScrollEventHandler VScroll;

        public ListBoxControl ListBox
        {
            get { return _ListBox; }
            set
            {
                // Unhooks the previous list before replacing it, so an old list never keeps
                // calling back.
                if (_ListBox != null) pDelegate(false);
                _ListBox = value;
                if (_ListBox == null) return;
                // Seeds the cached top row, so attaching a list never reports a scroll by itself.
                _TopIndex = _ListBox.TopIndex;
                pDelegate(true);
            }
        }

        private void pDelegate(bool add)
        {
            if (add)
            {
                _ListBox.Paint += pCheckTopIndex;
                _ListBox.MouseWheel += pCheckTopIndex;
                _ListBox.MouseUp += pCheckTopIndex;
                _ListBox.KeyUp += pCheckTopIndex;
                _ListBox.SelectedIndexChanged += pCheckTopIndex;
            }
            else
            {
                _ListBox.Paint -= pCheckTopIndex;
                _ListBox.MouseWheel -= pCheckTopIndex;
                _ListBox.MouseUp -= pCheckTopIndex;
                _ListBox.KeyUp -= pCheckTopIndex;
                _ListBox.SelectedIndexChanged -= pCheckTopIndex;
            }
        }

        private void pCheckTopIndex(object sender, EventArgs e)
        {
            int top = _ListBox.TopIndex;
            // Paints and key or mouse events come often without any scrolling; only a real change
            // of the top row is reported.
            if (top == _TopIndex) return;
            int old = _TopIndex;
            _TopIndex = top;
            // Example: when the top row moves from 3 to 7, OldValue is 3 and NewValue is 7. The
            // type is always ThumbPosition, whatever caused the move.
            VScroll?.Invoke(_ListBox, new ScrollEventArgs(ScrollEventType.ThumbPosition, old, top, ScrollOrientation.VerticalScroll));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) ListBox = null;
            base.Dispose(disposing);
        }
    }
}
