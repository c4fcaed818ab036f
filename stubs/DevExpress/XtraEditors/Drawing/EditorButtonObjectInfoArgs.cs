// Stand-in for DevExpress (not served by any registry): what an editor button is drawn with (the button, its appearance, bounds and state).
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Drawing
{
    public class EditorButtonObjectInfoArgs : ObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject appearance)
        {
            Button = button;
            Appearance = appearance;
        }

        public EditorButton Button { get; }
        public AppearanceObject Appearance { get; }
    }
}
