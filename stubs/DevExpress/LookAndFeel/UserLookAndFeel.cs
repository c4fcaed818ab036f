// Stand-in for DevExpress (not served by any registry): the drawing style of a control, or the application default.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public bool UseDefaultLookAndFeel { get; set; } = true;

        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

        /// <summary> The application default while this one is set to follow it. </summary>
        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return UseDefaultLookAndFeel && this != Default ? Default : this; }
        }
    }
}
