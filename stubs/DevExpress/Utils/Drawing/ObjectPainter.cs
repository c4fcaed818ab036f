// Stand-in for DevExpress (not served by any registry): draws one element described by its ObjectInfoArgs.
namespace DevExpress.Utils.Drawing
{
    public class ObjectPainter
    {
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            e.Cache = cache;
            painter.DrawObject(e);
        }

        public virtual void DrawObject(ObjectInfoArgs e)
        {
        }
    }
}
