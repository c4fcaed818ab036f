// Stand-in for DevExpress (not served by any registry): the dock panels of a form: root panels docked in Form,
// auto-hide containers at its sides; Panels lists every panel of both trees.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component, ISupportInitialize
    {
        int _Added;

        public DockManager()
        {
            RootPanels = new RootPanelCollection(this);
            AutoHideContainers = new AutoHideContainerCollection(this);
            Panels = new DockPanelCollection(this);
        }

        public DockManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary> The control the panels dock in. </summary>
        public Control Form { get; set; }

        /// <summary> The ImageCollection the panels' ImageIndex points into. </summary>
        public object Images { get; set; }

        public ToolTipController ToolTipController { get; set; }

        /// <summary> Type names of controls that stay docked outside the panels. </summary>
        public List<string> TopZIndexControls { get; } = new List<string>();

        public RootPanelCollection RootPanels { get; }

        public AutoHideContainerCollection AutoHideContainers { get; }

        public DockPanelCollection Panels { get; }

        /// <summary> A new leaf panel (with its ControlContainer) docked at that side of Form. </summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            _Added++;
            var panel = new DockPanel { Name = "dockPanel" + _Added, Text = "Panel" + _Added };
            panel.Controls.Add(new ControlContainer { Dock = DockStyle.Fill, Name = "dockPanel" + _Added + "_Container" });
            RootPanels.Add(panel);
            panel.Dock = dock;
            Form?.Controls.Add(panel);
            return panel;
        }

        /// <summary> Takes the panel (and the panels inside it) out of the layout and disposes it. </summary>
        public void RemovePanel(DockPanel panel)
        {
            RootPanels.Remove(panel);
            var container = panel.Parent as AutoHideContainer;
            panel.Parent?.Controls.Remove(panel);
            if (container != null && container.Count == 0)
            {
                AutoHideContainers.Remove(container);
                container.Parent?.Controls.Remove(container);
                container.Dispose();
            }
            panel.Dispose();
        }

        internal void pAutoHide(DockPanel panel)
        {
            DockStyle side = panel.Dock == DockingStyle.Right ? DockStyle.Right : panel.Dock == DockingStyle.Top ? DockStyle.Top
                : panel.Dock == DockingStyle.Bottom ? DockStyle.Bottom : DockStyle.Left;
            AutoHideContainer container = AutoHideContainers.FirstOrDefault(c => c.Dock == side);
            if (container == null)
            {
                container = new AutoHideContainer { Dock = side, Name = "hideContainer" + side };
                AutoHideContainers.Add(container);
                Form?.Controls.Add(container);
            }
            if (panel.OriginalSize.IsEmpty) panel.OriginalSize = panel.Size;
            RootPanels.Remove(panel);
            panel.Parent?.Controls.Remove(panel);
            container.Controls.Add(panel);
        }

        internal void pDockBack(DockPanel panel)
        {
            var container = (AutoHideContainer)panel.Parent;
            container.Controls.Remove(panel);
            RootPanels.Add(panel);
            panel.Dock = panel.Dock;
            Form?.Controls.Add(panel);
            if (container.Count == 0)
            {
                AutoHideContainers.Remove(container);
                container.Parent?.Controls.Remove(container);
                container.Dispose();
            }
        }

        public void ForceInitialize()
        {
        }

        public void BeginUpdate()
        {
            Form?.SuspendLayout();
        }

        public void EndUpdate()
        {
            Form?.ResumeLayout();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RootPanelCollection : Collection<DockPanel>
    {
        readonly DockManager _Manager;

        internal RootPanelCollection(DockManager manager)
        {
            _Manager = manager;
        }

        public void AddRange(DockPanel[] panels)
        {
            foreach (DockPanel panel in panels) Add(panel);
        }

        protected override void InsertItem(int index, DockPanel item)
        {
            base.InsertItem(index, item);
            item.pManager = _Manager;
        }
    }

    public class AutoHideContainerCollection : Collection<AutoHideContainer>
    {
        readonly DockManager _Manager;

        internal AutoHideContainerCollection(DockManager manager)
        {
            _Manager = manager;
        }

        public void AddRange(AutoHideContainer[] containers)
        {
            foreach (AutoHideContainer container in containers) Add(container);
        }

        /// <summary> The panels of an added container belong to this manager. </summary>
        protected override void InsertItem(int index, AutoHideContainer item)
        {
            base.InsertItem(index, item);
            item.pManager = _Manager;
            foreach (DockPanel panel in item.Controls.OfType<DockPanel>()) panel.pManager = _Manager;
        }
    }

    /// <summary> Every panel of the manager: the root panels and those of the auto-hide containers, each followed by
    /// the panels inside it. </summary>
    public class DockPanelCollection : IEnumerable<DockPanel>
    {
        readonly DockManager _Manager;

        internal DockPanelCollection(DockManager manager)
        {
            _Manager = manager;
        }

        List<DockPanel> pAll()
        {
            var all = new List<DockPanel>();
            foreach (DockPanel root in _Manager.RootPanels) pAdd(all, root);
            foreach (AutoHideContainer container in _Manager.AutoHideContainers)
                foreach (DockPanel panel in container.Controls.OfType<DockPanel>()) pAdd(all, panel);
            return all;
        }

        static void pAdd(List<DockPanel> all, DockPanel panel)
        {
            all.Add(panel);
            foreach (DockPanel inner in panel.Controls.OfType<DockPanel>()) pAdd(all, inner);
        }

        public int Count
        {
            get { return pAll().Count; }
        }

        public DockPanel this[int index]
        {
            get { return pAll()[index]; }
        }

        /// <summary> The panel with this name; null if none. </summary>
        public DockPanel this[string name]
        {
            get { return pAll().FirstOrDefault(p => p.Name == name); }
        }

        public IEnumerator<DockPanel> GetEnumerator()
        {
            return pAll().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
