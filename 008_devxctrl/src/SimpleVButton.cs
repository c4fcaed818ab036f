/*
 * SimpleButton that carries a vertical TextAlignment value and draws through its own
 * SimpleVButtonPainter.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils;

namespace devx.ctrl {
	public class SimpleVButton:DevExpress.XtraEditors.SimpleButton {
		public VertAlignment TextAlignment { get; set; }
		public SimpleVButton() : base() { }
		protected override BaseControlPainter CreatePainter() { return new SimpleVButtonPainter(this); }
	}
}
