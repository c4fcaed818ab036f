// Stand-in for DevExpress (not served by any registry): how an image is fitted into its place.
namespace DevExpress.Utils.Drawing
{
    public enum ImageLayoutMode { Default, TopLeft, MiddleCenter, Stretch, ZoomInside, ZoomOutside, Squeeze }
}
