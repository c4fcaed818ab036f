using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Gesture;
using DevExpress.XtraEditors.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Menu;
using cyrivo.helper;

namespace devx.ctrl {
}
