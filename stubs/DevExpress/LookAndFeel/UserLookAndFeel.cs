// Stand-in for DevExpress (not served by any registry): the drawing style of a control, or the application default.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public bool UseDefaultLookAndFeel { get; set; } = true;

        /// <summary> The skin's name (skins are not drawn here). </summary>
        public string SkinName { get; set; }

        LookAndFeelStyle _Style = LookAndFeelStyle.Skin;

        public LookAndFeelStyle Style
        {
            get { return _Style; }
            set
            {
                if (_Style == value) return;
                _Style = value;
                StyleChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary> Raised when Style changes. </summary>
        public event System.EventHandler StyleChanged;

        public bool UseWindowsXPTheme { get; set; }

        /// <summary> Raises StyleChanged as if the style had changed. </summary>
        internal void pRaiseStyleChanged()
        {
            StyleChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary> The application default while this one is set to follow it. </summary>
        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return UseDefaultLookAndFeel && this != Default ? Default : this; }
        }
    }
}
