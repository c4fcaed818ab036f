// Stand-in for DevExpress (not served by any registry): a component that can be printed or exported.
namespace DevExpress.XtraPrinting
{
    public interface IPrintable
    {
    }
}
