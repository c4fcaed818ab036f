// Stand-in for DevExpress (not served by any registry): namespaces the parts import without using a type of them;
// a namespace exists for other assemblies only with a type in it, so each holds an internal marker.
namespace DevExpress.XtraLayout { internal static class NamespaceMarker { } }
namespace DevExpress.Printing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraLayout.Customization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPivotGrid { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDataLayout { internal static class NamespaceMarker { } }
namespace DevExpress.XtraScheduler.Localization { internal static class NamespaceMarker { } }
