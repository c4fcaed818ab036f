// Stand-in for DevExpress (not served by any registry): rectangle helpers of the scheduler.
using System.Drawing;

namespace DevExpress.XtraScheduler.Native
{
    public static class RectUtils
    {
        public static Rectangle CutFromTop(Rectangle rect, int value)
        {
            return new Rectangle(rect.X, rect.Y + value, rect.Width, rect.Height - value);
        }

        public static Rectangle CutFromLeft(Rectangle rect, int value)
        {
            return new Rectangle(rect.X + value, rect.Y, rect.Width - value, rect.Height);
        }

        /// <summary>The union of both; an empty rectangle adds nothing.</summary>
        public static Rectangle UnionNonEmpty(Rectangle a, Rectangle b)
        {
            if (a.IsEmpty) return b;
            if (b.IsEmpty) return a;
            return Rectangle.Union(a, b);
        }
    }
}
