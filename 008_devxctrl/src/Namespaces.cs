// Namespaces the files import with no type of theirs in use (the empty RTF font and command files and a few
// leftover usings): declared so the usings resolve.
namespace DevExpress.Data.Extensions { }
namespace DevExpress.Printing.Preview { }
namespace DevExpress.Utils.Controls { }
namespace DevExpress.Utils.Gesture { }
namespace DevExpress.Utils.Html.Internal { }
namespace DevExpress.Utils.Menu { }
namespace DevExpress.Utils.Text.Internal { }
namespace DevExpress.XtraBars.DocumentSelector { }
namespace DevExpress.XtraGrid.Views.Layout { }
namespace DevExpress.XtraLayout.Painting { }
namespace DevExpress.XtraLayout.Utils { }
namespace DevExpress.XtraLayout.ViewInfo { }
namespace DevExpress.XtraRichEdit.API.Native { }
namespace DevExpress.XtraRichEdit.Boxes { }
namespace DevExpress.XtraRichEdit.Export.Rtf { }
namespace DevExpress.XtraRichEdit.Field { }
namespace DevExpress.XtraRichEdit.Layout.Engine { }
namespace DevExpress.XtraRichEdit.Model { }
namespace DevExpress.XtraRichEdit.Services { }
namespace DevExpress.XtraSpellChecker { }
namespace DevExpress.XtraTab { }
namespace Validator { }
