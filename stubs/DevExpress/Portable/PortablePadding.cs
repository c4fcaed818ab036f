// Stand-in for DevExpress (not served by any registry): inner distances of a view (left, top, right, bottom).
namespace DevExpress.Portable
{
    public struct PortablePadding
    {
        public PortablePadding(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}
