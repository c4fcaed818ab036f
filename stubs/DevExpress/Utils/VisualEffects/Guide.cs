// Stand-in for DevExpress (not served by any registry): a help guide pointing at a target, with a flyout beside it.
namespace DevExpress.Utils.VisualEffects
{
    public class Guide : AdornerElement
    {
        object _TargetElement;

        public Guide() { Properties = new GuideProperties(this); }

        public GuideProperties Properties { get; }

        /// <summary> While guides show, a new target or flyout location moves the flyout. </summary>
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
        readonly Guide _Guide;
        GuideFlyoutLocation _FlyoutLocation;

        internal GuideProperties(Guide guide) { _Guide = guide; }

        public GuideFlyoutLocation FlyoutLocation
        {
            get { return _FlyoutLocation; }
            set
            {
                _FlyoutLocation = value;
                _Guide.Manager?.pPlaceFlyout(_Guide);
            }
        }
    }
}
