// Stand-in for DevExpress (not served by any registry): the backstage view of a ribbon (its application menu): the
// item list at the left, the selected page's content beside it. Hidden until the ribbon's application tab opens
// it; Escape closes it.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewControl : Panel, ISupportInitialize
    {
        readonly Panel _ItemList = new Panel { Dock = DockStyle.Left, Width = 150 };
        BackstageViewTabItem _SelectedTab;

        public BackstageViewControl()
        {
            Items = new BackstageViewItemCollection(this);
            Controls.Add(_ItemList);
            Visible = false;
        }

        public BackstageViewItemCollection Items { get; }

        /// <summary>
        /// Stored but never applied in this stub, unlike DevExpress, which colors the backstage
        /// view by the scheme.
        /// </summary>
        public RibbonControlColorScheme ColorScheme { get; set; }

        /// <summary>
        /// Only kept here: setting it does not tie the view to the ribbon as it does in DevExpress.
        /// </summary>
        public RibbonControl OwnerControl { get; set; }

        public ToolTipController ToolTipController { get; set; }

        public BackstageViewTabItem SelectedTab
        {
            get { return _SelectedTab; }
            set
            {
                _SelectedTab = value;
                pShowSelected();
            }
        }

        public int SelectedTabIndex
        {
            get { return _SelectedTab == null ? -1 : Items.IndexOf(_SelectedTab); }
            set { SelectedTab = value >= 0 && value < Items.Count ? Items[value] as BackstageViewTabItem : null; }
        }

        /// <summary> Only the selected page's content shows, filling the area beside the item list. </summary>
        internal void pShowSelected()
        {
            foreach (BackstageViewItem item in Items)
            {
                var tab = item as BackstageViewTabItem;
                item.pButton.BackColor = item == _SelectedTab ? System.Drawing.SystemColors.Highlight : System.Drawing.SystemColors.Control;
                item.pButton.ForeColor = item == _SelectedTab ? System.Drawing.SystemColors.HighlightText : System.Drawing.SystemColors.ControlText;
                if (tab?.ContentControl == null) continue;
                tab.ContentControl.Dock = DockStyle.Fill;
                tab.ContentControl.Visible = tab == _SelectedTab;
            }
        }

        internal void pAdd(BackstageViewItem item)
        {
            item.pOwner = this;
            _ItemList.Controls.Add(item.pButton);
            item.pButton.BringToFront();
            // A super tip is shown here as a plain tooltip of its ToString text, not as the rich
            // DevExpress super tip.
            if (item.SuperTip != null) ToolTipController?.SetToolTip(item.pButton, item.SuperTip.ToString());
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // docked first, so the pages fill the area beside it
            _ItemList.SendToBack();
            pShowSelected();
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) return;
            Dock = DockStyle.Fill;
            BringToFront();
            foreach (BackstageViewItem item in Items)
                if (item.SuperTip != null) ToolTipController?.SetToolTip(item.pButton, item.SuperTip.ToString());
            pShowSelected();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && Visible)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void Close()
        {
            Visible = false;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BackstageViewItemCollection : Collection<BackstageViewItem>
    {
        readonly BackstageViewControl _Owner;

        internal BackstageViewItemCollection(BackstageViewControl owner)
        {
            _Owner = owner;
        }

        protected override void InsertItem(int index, BackstageViewItem item)
        {
            base.InsertItem(index, item);
            _Owner.pAdd(item);
        }
    }

    public enum RibbonControlColorScheme { Default, Yellow, Blue, Green, Orange, DarkBlue, Teal, Red, Purple }
}
