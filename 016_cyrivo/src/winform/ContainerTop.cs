/*
 * A DevExpress panel control whose initialization only names it and sets a default 648 by 135
 * size, with the usual disposal of its components container.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace cyrivo.winform
{
    public class ContainerTop : PanelControl
    {
        private IContainer components;

        public ContainerTop()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "ContainerTop";
            Size = new System.Drawing.Size(648, 135);
            ResumeLayout(false);
        }
    }
}
