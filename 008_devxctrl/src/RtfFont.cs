using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Printing.Preview;
using DevExpress.XtraLayout.Painting;
using DevExpress.Utils.Commands;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraTab;
using cyrivo.helper;
using MessageBox=System.Windows.Forms.MessageBox;


namespace devx.ctrl {
}
