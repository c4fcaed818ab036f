// Stand-in for DevExpress (not served by any registry): a UserControl with an appearance; OnFirstLoad runs on its first Load.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

        bool _FirstLoaded;

        /// <summary> Called once, on the first Load (when the control is first shown). </summary>
        protected virtual void OnFirstLoad()
        {
        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (!_FirstLoaded)
            {
                _FirstLoaded = true;
                OnFirstLoad();
            }
            base.OnLoad(e);
        }
    }
}
