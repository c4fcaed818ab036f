namespace drametro.ctrl
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraEditors.Registrator;

    /// <summary>
    /// einfacher BUTTON für Vertikal 
    /// </summary>
    public class SimpleVButton : SimpleButton
    {
        /// <summary>
        /// DevExpress draws the button through this painter, so caption rendering is governed by
        /// SimpleVButtonPainter rather than the default.
        /// </summary>
        protected override BaseControlPainter CreatePainter()
        {
            return new SimpleVButtonPainter(this);
        }

        public VertAlignment TextAlignment { get; set; }
    }

    // der Painter hierzu,
    // es geht um die Bezeichnug, die Vertikal in dem Button angezeigt werden soll

    internal class SimpleVButtonPainter : BaseButtonPainter
    {
        private SimpleVButton _Owner;

        public SimpleVButtonPainter(SimpleVButton btn)
        {
            _Owner = btn;
        }
    }
}
