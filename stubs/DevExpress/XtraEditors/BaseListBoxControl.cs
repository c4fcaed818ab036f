// Stand-in for DevExpress (not served by any registry): a list box with a change-reporting item collection,
// owner-drawn items (DrawItem / MeasureItem), a view info of the visible items and a handler that may
// swallow the clicks and keys that would change the selection. SelectionMode None: only code selects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class BaseListBoxControl : ListBox, ISupportInitialize
    {
        ListBoxControlHandler _Handler;
        SelectionMode _SelectionMode = SelectionMode.One;

        public BaseListBoxControl()
        {
            Items = new ListBoxItemCollection(base.Items);
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
        }

        public new ListBoxItemCollection Items { get; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary> Taken as a DevExpress or a WinForms border style. </summary>
        public new ListBoxBorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        public bool ShowFocusRect { get; set; } = true;

        public bool ShowToolTips { get; set; } = true;

        public int ItemCount { get { return Items.Count; } }

        public new SelectionMode SelectionMode
        {
            get { return _SelectionMode; }
            set
            {
                _SelectionMode = value;
                base.SelectionMode = value == SelectionMode.None ? SelectionMode.One : value;
            }
        }

        /// <summary> The selected indexes, ascending. </summary>
        public new SelectedIndexCollection SelectedIndices { get { return new SelectedIndexCollection(base.SelectedIndices); } }

        /// <summary> The selected item itself (no value member here). </summary>
        public new object SelectedValue { get { return SelectedIndex < 0 ? null : Items[SelectedIndex]; } }

        public void UnSelectAll()
        {
            ClearSelected();
        }

        public void SetItemValue(object value, int index)
        {
            Items[index] = value;
        }

        public void MakeItemVisible(int index)
        {
            int visibleRows = Math.Max(1, ClientSize.Height / Math.Max(1, ItemHeight));
            if (index < TopIndex) TopIndex = index;
            else if (index >= TopIndex + visibleRows) TopIndex = index - visibleRows + 1;
        }

        public new event ListBoxDrawItemEventHandler DrawItem;

        public new event MeasureItemEventHandler MeasureItem;

        public BaseListBoxViewInfo GetViewInfo()
        {
            var info = new BaseListBoxViewInfo();
            for (int i = Math.Max(0, TopIndex); i < Items.Count; i++)
            {
                Rectangle r = GetItemRectangle(i);
                if (r.Top >= ClientSize.Height) break;
                info.VisibleItems.Add(new BaseListBoxViewInfo.ItemInfo(i, r));
            }
            return info;
        }

        protected virtual ListBoxControlHandler CreateHandler()
        {
            return new ListBoxControlHandler(this);
        }

        ListBoxControlHandler pHandler { get { return _Handler ?? (_Handler = CreateHandler()); } }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_SelectionMode == SelectionMode.None || pHandler.MouseDown(e)) return;
            base.OnMouseDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_SelectionMode == SelectionMode.None || pHandler.KeyDown(e)) return;
            base.OnKeyDown(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (MeasureItem == null) return;
            using (Graphics g = CreateGraphics())
            {
                var args = new MeasureItemEventArgs(g, 0, ItemHeight);
                MeasureItem(this, args);
                ItemHeight = Math.Max(1, Math.Min(255, args.ItemHeight));
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count) return;
            var args = new ListBoxDrawItemEventArgs(new GraphicsCache(e.Graphics), Appearance, e.Bounds, Items[e.Index], e.Index, e.State);
            DrawItem?.Invoke(this, args);
            if (args.Handled) return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            Color back = selected ? SystemColors.Highlight : Appearance.Options.UseBackColor ? Appearance.BackColor : BackColor;
            using (var brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            if (ShowFocusRect && (e.State & DrawItemState.Focus) != 0) e.DrawFocusRectangle();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public class SelectedIndexCollection : IEnumerable<int>
        {
            readonly ListBox.SelectedIndexCollection _Indices;

            internal SelectedIndexCollection(ListBox.SelectedIndexCollection indices)
            {
                _Indices = indices;
            }

            public int Count { get { return _Indices.Count; } }

            public int this[int index] { get { return _Indices[index]; } }

            public IEnumerator<int> GetEnumerator()
            {
                foreach (int i in _Indices) yield return i;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
