// Stand-in for DevExpress (not served by any registry): shows guides over the owner's form; the flyout control
// of the guide (asked for through QueryGuideFlyoutControl) is placed beside the guide's target control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.VisualEffects
{
    public class AdornerUIManager : Component, ISupportInitialize
    {
        DefaultBoolean _ShowGuides = DefaultBoolean.Default;
        Control _Flyout;

        public AdornerUIManager()
        {
            Elements = new AdornerElementCollection(this);
        }

        public AdornerUIManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public AdornerElementCollection Elements { get; }

        public Control Owner { get; set; }

        public event QueryGuideFlyoutControlEventHandler QueryGuideFlyoutControl;

        /// <summary> True shows the flyout of the first guide beside its target; any other value hides it. </summary>
        public DefaultBoolean ShowGuides
        {
            get { return _ShowGuides; }
            set
            {
                _ShowGuides = value;
                // This stub uses only the first element, and asks for and places that guide's
                // flyout as soon as ShowGuides turns True, with nothing drawn over the form. In
                // DevExpress the guides are drawn over the form, and a guide's flyout is asked for
                // when the user clicks that guide.
                Guide guide = Elements.Count > 0 ? Elements[0] as Guide : null;
                if (value == DefaultBoolean.True && guide != null)
                {
                    var e = new QueryGuideFlyoutControlEventArgs(guide);
                    QueryGuideFlyoutControl?.Invoke(this, e);
                    _Flyout = e.Control;
                    pPlaceFlyout(guide);
                }
                else if (_Flyout != null)
                    _Flyout.Visible = false;
            }
        }

        internal void pPlaceFlyout(Guide guide)
        {
            if (_ShowGuides != DefaultBoolean.True || _Flyout == null || Owner == null) return;
            Control host = Owner.FindForm() ?? Owner;
            if (_Flyout.Parent != host) host.Controls.Add(_Flyout);
            Rectangle target = host.ClientRectangle;
            if (guide.TargetElement is Control c && c.Parent != null)
                target = host.RectangleToClient(c.Parent.RectangleToScreen(c.Bounds));
            Point p;
            switch (guide.Properties.FlyoutLocation)
            {
                case GuideFlyoutLocation.Left: p = new Point(target.Left - _Flyout.Width, target.Top); break;
                case GuideFlyoutLocation.Top: p = new Point(target.Left, target.Top - _Flyout.Height); break;
                case GuideFlyoutLocation.Bottom: p = new Point(target.Left, target.Bottom); break;
                default: p = new Point(target.Right, target.Top); break;
            }
            // kept inside the host
            p.X = Math.Max(0, Math.Min(p.X, host.ClientSize.Width - _Flyout.Width));
            p.Y = Math.Max(0, Math.Min(p.Y, host.ClientSize.Height - _Flyout.Height));
            _Flyout.Location = p;
            _Flyout.Visible = true;
            _Flyout.BringToFront();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class AdornerElementCollection : Collection<AdornerElement>
    {
        readonly AdornerUIManager _Manager;

        internal AdornerElementCollection(AdornerUIManager manager)
        {
            _Manager = manager;
        }

        public void AddRange(AdornerElement[] elements)
        {
            foreach (AdornerElement element in elements) Add(element);
        }

        protected override void InsertItem(int index, AdornerElement item)
        {
            item.Manager = _Manager;
            base.InsertItem(index, item);
        }
    }

    public delegate void QueryGuideFlyoutControlEventHandler(object sender, QueryGuideFlyoutControlEventArgs e);

    public class QueryGuideFlyoutControlEventArgs : EventArgs
    {
        public QueryGuideFlyoutControlEventArgs(Guide guide)
        {
            Guide = guide;
        }

        public Guide Guide { get; }

        /// <summary> The control to show as the guide's flyout. </summary>
        public Control Control { get; set; }
    }
}
