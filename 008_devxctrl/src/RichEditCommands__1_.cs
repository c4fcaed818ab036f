using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Printing.Preview;
using DevExpress.XtraLayout.Painting;
using DevExpress.Utils.Commands;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraTab;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraBars.DocumentSelector;
using DevExpress.XtraBars.Ribbon;
using cyrivo.helper;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using System.Windows.Forms.Design;
using DevExpress.LookAndFeel;

namespace devx.ctrl {
}
