/*
 * A DevExpress label preset as a caption, with a fixed 300 by 34 size, 10-pixel side padding, no
 * border, a transparent background and HTML-capable text, whose Text is normalized on every
 * assignment.
 */
namespace drametro.ctrl
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    [System.ComponentModel.ToolboxItem(true)]
    public class CaptionLabel : LabelControl
    {
        public CaptionLabel()
        {
            pInitializeLabel();
        }

        private void pInitializeLabel()
        {
            this.AllowHtmlString = true;
            this.AutoSizeMode = LabelAutoSizeMode.None;
            this.BorderStyle = BorderStyles.NoBorder;
            this.LineOrientation = LabelLineOrientation.Horizontal;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "CaptionLabel";
            this.Padding = new Padding(10, 0, 10, 0);
            this.Size = new System.Drawing.Size(300, 34);
            this.TabIndex = 0;
            this.Text = "Caption";
            this.Appearance.BackColor = Color.Transparent;
        }

        public override string Text
        {
            get { return base.Text; }
            // Trailing whitespace is cut and exactly two spaces are appended, so "Total \t" is
            // stored as "Total  ". The constructor's "Caption" also passes through here.
            set { base.Text = value.TrimEnd() + "  "; }
        }

    }
}
