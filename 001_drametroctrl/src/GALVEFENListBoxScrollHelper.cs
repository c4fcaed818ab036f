namespace drametro.ctrl
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Meldet mit VScroll, wenn die oberste sichtbare Zeile der ListBox wechselt (Mausrad, Tasten, Scrollbalken),
    /// damit ein darübergelegter Editor seiner Zeile folgen kann.
    /// </summary>
    public class GALVEFENListBoxScrollHelper : Component
    {
        private GALVEFENListBox _ListBox;
        private int _TopIndex;

        public event ScrollEventHandler VScroll;

        public GALVEFENListBox ListBox
        {
            get { return _ListBox; }
            set
            {
                if (_ListBox != null) pDelegate(_ListBox, false);
                _ListBox = value;
                if (_ListBox == null) return;
                _TopIndex = _ListBox.TopIndex;
                pDelegate(_ListBox, true);
            }
        }

        private void pDelegate(GALVEFENListBox listBox, bool add)
        {
            if (add)
            {
                listBox.Paint += pCheckTopIndex;
                listBox.MouseWheel += pCheckTopIndex;
                listBox.MouseUp += pCheckTopIndex;
                listBox.KeyUp += pCheckTopIndex;
                listBox.SelectedIndexChanged += pCheckTopIndex;
            }
            else
            {
                listBox.Paint -= pCheckTopIndex;
                listBox.MouseWheel -= pCheckTopIndex;
                listBox.MouseUp -= pCheckTopIndex;
                listBox.KeyUp -= pCheckTopIndex;
                listBox.SelectedIndexChanged -= pCheckTopIndex;
            }
        }

        private void pCheckTopIndex(object sender, EventArgs e)
        {
            int top = _ListBox.TopIndex;
            if (top == _TopIndex) return;
            int old = _TopIndex;
            _TopIndex = top;
            VScroll?.Invoke(_ListBox, new ScrollEventArgs(ScrollEventType.ThumbPosition, old, top, ScrollOrientation.VerticalScroll));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) ListBox = null;
            base.Dispose(disposing);
        }
    }
}
