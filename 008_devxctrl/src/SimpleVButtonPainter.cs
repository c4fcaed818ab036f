/*
 * Button painter that keeps a reference to its SimpleVButton owner and otherwise behaves as
 * BaseButtonPainter.
 */
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Drawing;

namespace devx.ctrl {
	public class SimpleVButtonPainter : DevExpress.XtraEditors.Drawing.BaseButtonPainter {
		SimpleVButton _Owner;
		public SimpleVButtonPainter(SimpleVButton btn) { this._Owner = btn; }
	}
}
