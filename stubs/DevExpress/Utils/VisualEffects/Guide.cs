// Stand-in for DevExpress (not served by any registry): a help guide pointing at a target, with a flyout beside it.
namespace DevExpress.Utils.VisualEffects
{
    public class Guide : AdornerElement
    {
        object _TargetElement;

        public GuideProperties Properties { get; } = new GuideProperties();

        /// <summary> While guides show, a new target moves the flyout to it. </summary>
        public object TargetElement
        {
            get { return _TargetElement; }
            set
            {
                _TargetElement = value;
                Manager?.pPlaceFlyout(this);
            }
        }
    }

    public class GuideProperties
    {
        public GuideFlyoutLocation FlyoutLocation { get; set; }
    }
}
