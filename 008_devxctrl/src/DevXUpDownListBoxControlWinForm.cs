using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Gesture;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Menu;
using cyrivo.helper;
using System.Drawing.Imaging;
using DevExpress.Data;
using DevExpress.XtraRichEdit.API.Native;


namespace devx.ctrl {
}
