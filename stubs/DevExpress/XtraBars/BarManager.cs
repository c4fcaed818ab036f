// Stand-in for DevExpress (not served by any registry): holds the bars, items and dock controls of a form;
// an added item with a higher Id raises MaxItemId past it.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager()
        {
            Items = new BarManagerItemCollection(this);
        }

        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public bool AllowCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public BarCollection Bars { get; } = new BarCollection();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }
        public BarManagerItemCollection Items { get; }
        public int MaxItemId { get; set; }
        public ToolTipController ToolTipController { get; set; }
        /// <summary> The ImageCollection the items' ImageIndex points into. </summary>
        public object Images { get; set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary> Makes the control of every bar (the bars then belong to this manager). </summary>
        public void ForceInitialize()
        {
            foreach (Bar bar in Bars)
            {
                bar.Manager = this;
                if (bar.barControl == null) bar.barControl = new Controls.CustomBarControl(bar);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarCollection : Collection<Bar>
    {
        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars) Add(bar);
        }
    }

    public class BarManagerItemCollection : Collection<BarItem>
    {
        readonly BarManager _Manager;

        internal BarManagerItemCollection(BarManager manager)
        {
            _Manager = manager;
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items) Add(item);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.pManager = _Manager;
            if (_Manager != null && item.Id >= _Manager.MaxItemId) _Manager.MaxItemId = item.Id + 1;
        }
    }
}
