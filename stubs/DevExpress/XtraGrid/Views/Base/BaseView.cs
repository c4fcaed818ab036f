// Stand-in for DevExpress (not served by any registry): base of the grid views: a name, a border and the mouse events of the grid while it shows the view
// (raised with DXMouseEventArgs, whose Handled the handlers may set).
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public BorderStyles BorderStyle { get; set; }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;

        internal void pRaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        internal void pRaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        internal void pRaiseMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
