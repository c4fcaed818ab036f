// Stand-in for DevExpress (not served by any registry): the question which tool tip a control shows for an object.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control selectedControl, ToolTipControlInfo info)
        {
            SelectedControl = selectedControl;
            Info = info;
        }

        public Control SelectedControl { get; }

        /// <summary> The tool tip to show; null shows none. </summary>
        public ToolTipControlInfo Info { get; set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public object Object { get; }
        public string Text { get; set; }
    }
}
