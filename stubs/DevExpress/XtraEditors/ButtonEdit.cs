// Stand-in for DevExpress (not served by any registry): a text editor with buttons at its right edge; a click on one
// raises ButtonClick.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        public override string EditorTypeName { get { return "ButtonEdit"; } }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemButtonEdit); } }

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>The editor or one of its buttons has the focus.</summary>
        public bool EditorContainsFocus => ContainsFocus;

        /// <summary>Raises ButtonClick as a click on the button does.</summary>
        public void PerformClick(EditorButton button)
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            pShowButtons(this, Properties.Buttons.Where(b => b.Visible), PerformClick);
        }

        /// <summary>Docks a button for each given one at the editor's right edge, in their order; a click calls click.</summary>
        internal static void pShowButtons(Control editor, IEnumerable<EditorButton> buttons, Action<EditorButton> click)
        {
            foreach (EditorButton button in buttons.Reverse())
            {
                var shown = new Button { Dock = DockStyle.Right, Width = editor.Height, Text = button.Caption, Cursor = Cursors.Default, TabStop = false,
                                         Image = button.ImageOptions.SvgImage?.Render(button.ImageOptions.SvgImageSize.IsEmpty ? new Size(16, 16) : button.ImageOptions.SvgImageSize, null) };
                shown.Click += (s, a) => click(button);
                editor.Controls.Add(shown);
            }
        }
    }
}
