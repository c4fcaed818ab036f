// Stand-in for DevExpress (not served by any registry): report bands and a report's band list.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public enum BandKind { TopMargin, ReportHeader, PageHeader, Detail, PageFooter, ReportFooter, BottomMargin }

    public abstract class Band : XRControl
    {
        public abstract BandKind BandKind { get; }
    }

    public class DetailBand : Band
    {
        public override BandKind BandKind { get { return BandKind.Detail; } }
    }

    public class BandCollection : Collection<Band>
    {
        public Band this[BandKind kind] { get { return this.FirstOrDefault(b => b.BandKind == kind); } }
    }
}
