// Stand-in for DevExpress (not served by any registry): how a print preview arranges the pages.
namespace DevExpress.XtraPrinting
{
    public enum PageViewModes
    {
        PageWidth,
        PageWholePage,
        Columns,
        Rows
    }
}
