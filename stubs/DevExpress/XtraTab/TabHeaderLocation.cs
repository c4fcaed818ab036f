// Stand-in for DevExpress (not served by any registry): header and close-button settings of an XtraTabControl.
namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public enum TabOrientation { Default, Horizontal, Vertical }

    public enum TabPageImagePosition { Near, Far, Center, None }

    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InActiveTabPageAndTabControlHeader, InAllTabPagesAndTabControlHeader, InTabControlHeader }
}
