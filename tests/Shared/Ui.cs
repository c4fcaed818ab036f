/*
 * Test helpers that drive WinForms controls directly: a control is hosted in a shown form, private
 * fields and protected methods are reached by reflection, mouse and key input goes through the
 * protected On... methods, and the message loop is pumped so painting, layout and posted calls
 * take effect before a check.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// WinForms controls belong to the thread that made them: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinFormsTests
{
    /// <summary> Drives the real controls: a shown form, private parts, protected input methods, the message loop
    /// (linked into the control libraries' test projects). </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static Form Show(Control control, int width = 400, int height = 300)
        {
            // A manual start position keeps the form at its set location instead of one Windows
            // picks.
            var form = new Form { Width = width, Height = height, StartPosition = FormStartPosition.Manual };
            form.Controls.Add(control);
            form.Show();
            // Pumping lets handle creation, layout and the first paint finish before the caller
            // inspects the control.
            Pump(50);
            return form;
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly with a walk up the base types is needed because GetField on a
                // derived type never returns a private field declared by a base class.
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, Type declaring, string method, params object[] args)
        {
            // The method is looked up on the given declaring type, so protected Control methods
            // are found; Invoke still dispatches to an override in the owner's class.
            return declaring.GetMethod(method, Any).Invoke(owner, args);
        }

        public static void Mouse(Control c, string method, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            // One click and a wheel delta of zero.
            Call(c, typeof(Control), method, new MouseEventArgs(button, 1, x, y, 0));
        }

        public static void MouseDown(Control c, int x, int y)
        {
            Mouse(c, "OnMouseDown", x, y);
        }

        public static void MouseUp(Control c, int x, int y)
        {
            Mouse(c, "OnMouseUp", x, y);
        }

        public static void KeyDown(Control c, Keys key)
        {
            Call(c, typeof(Control), "OnKeyDown", new KeyEventArgs(key));
        }

        public static Color Pixel(Control c, int x, int y)
        {
            using (var bmp = new Bitmap(c.Width, c.Height))
            {
                // The control is rendered into a bitmap of its own size, so x and y must lie
                // inside the control.
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                return bmp.GetPixel(x, y);
            }
        }

        /// <summary> Runs the message loop for ms milliseconds, or until the condition holds. </summary>
        public static bool Pump(int ms, Func<bool> until = null)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                // The condition is checked after each DoEvents, so it sees the messages just
                // handled.
                if (until != null && until()) return true;
                System.Threading.Thread.Sleep(10);
            }
            // At timeout the condition gets one last check; without a condition the result is
            // always true.
            return until == null || until();
        }
    }
}
