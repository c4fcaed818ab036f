using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Printing.Preview;
using DevExpress.XtraLayout.Painting;
using DevExpress.Utils.Commands;
using DevExpress.XtraRichEdit.Export;
using MessageBox = System.Windows.Forms.MessageBox;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraRichEdit.API.Native;
using cyrivo.helper;
using System.Windows.Forms.VisualStyles;

namespace devx.ctrl {
}
