// Stand-in for DevExpress (not served by any registry): a list box handler in one selection mode.
namespace DevExpress.XtraEditors.Handler
{
    public class ListBoxControlState
    {
        public ListBoxControlState(ListBoxControlHandler handler, HandlerState mode)
        {
            Handler = handler;
            Mode = mode;
        }

        public ListBoxControlHandler Handler { get; }

        public HandlerState Mode { get; }
    }
}
