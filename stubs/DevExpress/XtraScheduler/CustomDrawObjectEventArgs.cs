// Stand-in for DevExpress (not served by any registry): custom drawing of one scheduler element.
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraScheduler
{
    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);

    public class CustomDrawObjectEventArgs : EventArgs
    {
        public CustomDrawObjectEventArgs(GraphicsCache cache, ObjectInfoArgs objectInfo, Rectangle bounds)
        {
            Cache = cache;
            ObjectInfo = objectInfo;
            Bounds = bounds;
        }

        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public ObjectInfoArgs ObjectInfo { get; }
        public Rectangle Bounds { get; }

        /// <summary>
        /// Set by a handler that drew the element itself, so the default drawing is skipped.
        /// </summary>
        public bool Handled { get; set; }
    }
}
