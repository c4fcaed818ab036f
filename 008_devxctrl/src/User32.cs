// Stand-in for the user32 mouse-input call (SendInput) that the grid uses to repeat a click: no Win32 input here, so
// the click is handed straight to the control under the pointer.
using System.Drawing;
using System.Windows.Forms;

namespace devx.ctrl
{
    internal static class User32
    {
        /// <summary>
        /// Ein Klick mit der Taste an der Mausposition: das Control darunter bekommt den Fokus, ein Textfeld die
        /// Einfügemarke beim Zeichen unter dem Zeiger; die rechte Taste öffnet sein Kontextmenü.
        /// </summary>
        public static void SingleMouseClick(MouseButtons button)
        {
            Point screen = Cursor.Position;
            Control target = null;
            foreach (Form form in Application.OpenForms)
            {
                if (!form.Visible || !form.Bounds.Contains(screen)) continue;
                target = form;
                Control child;
                while ((child = target.GetChildAtPoint(target.PointToClient(screen), GetChildAtPointSkip.Invisible)) != null) target = child;
            }
            if (target == null) return;
            target.Focus();
            Point client = target.PointToClient(screen);
            var textBox = target as TextBoxBase;
            if (textBox != null && button == MouseButtons.Left) textBox.Select(textBox.GetCharIndexFromPosition(client), 0);
            if (button == MouseButtons.Right && target.ContextMenuStrip != null) target.ContextMenuStrip.Show(target, client);
        }
    }
}
