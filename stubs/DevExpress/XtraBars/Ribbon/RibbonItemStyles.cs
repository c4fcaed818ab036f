// Stand-in for DevExpress (not served by any registry): how a ribbon shows an item.
namespace DevExpress.XtraBars.Ribbon
{
    [System.Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
}
