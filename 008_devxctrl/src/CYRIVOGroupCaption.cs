using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace devx.ctrl
{
    /// <summary>
    /// Überschrift eines Abschnitts: fest 300x34, 10 Punkt Abstand links und rechts, der Text endet mit zwei
    /// Leerzeichen. Zwilling von drametro.ctrl.CaptionLabel (001).
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class CYRIVOGroupCaption : LabelControl
    {
        public CYRIVOGroupCaption()
        {
            AllowHtmlString = true;
            AutoSizeMode = LabelAutoSizeMode.None;
            BorderStyle = BorderStyles.NoBorder;
            LineOrientation = LabelLineOrientation.Horizontal;
            Name = "CYRIVOGroupCaption";
            Padding = new Padding(10, 0, 10, 0);
            Size = new Size(300, 34);
            Text = "Caption";
            Appearance.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Leerzeichen am Ende werden abgeschnitten und zwei angehängt: "Name " wird "Name  ".
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value.TrimEnd() + "  "; }
        }
    }
}
