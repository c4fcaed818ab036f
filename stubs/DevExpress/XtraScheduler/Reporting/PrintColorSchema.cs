// Stand-in for DevExpress (not served by any registry): the colours a scheduler report is printed in.
namespace DevExpress.XtraScheduler.Reporting
{
    public enum PrintColorSchema
    {
        Default,
        FullColor,
        GrayScale,
        BlackAndWhite
    }
}
