// Stand-in for DevExpress (not served by any registry): a report control and the controls of a band.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraReports.UI
{
    public class XRControl : Component
    {
        public int Width { get; set; } = 100;
        public int Height { get; set; } = 25;
        public virtual string Text { get; set; }
        public XRControlCollection Controls { get; } = new XRControlCollection();

        /// <summary>Draws the control into its place on the printed page.</summary>
        internal virtual void Draw(Graphics graphics, Rectangle bounds) { }
    }

    public class XRControlCollection : Collection<XRControl> { }
}
