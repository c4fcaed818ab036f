// Stand-in for DevExpress (not served by any registry): input handler of a checked list; it works in a state made
// by CreateState for the list's selection mode.
using System.Windows.Forms;
using DevExpress.XtraEditors.Handler;

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControlHandler : ListBoxControlHandler
    {
        ListBoxControlState _State;

        public CheckedListBoxControlHandler(CheckedListBoxControl control) : base(null)
        {
            CheckedOwner = control;
        }

        public CheckedListBoxControl CheckedOwner { get; }

        /// <summary> The state for the list's current selection mode, made when first asked for. </summary>
        public ListBoxControlState State
        {
            get
            {
                HandlerState mode = CheckedOwner.SelectionMode == SelectionMode.MultiSimple ? HandlerState.MultiSimpleSelect
                    : CheckedOwner.SelectionMode == SelectionMode.MultiExtended ? HandlerState.MultiExtendedSelect : HandlerState.SingleSelect;
                if (_State == null || _State.Mode != mode) _State = CreateState(mode);
                return _State;
            }
        }

        protected virtual ListBoxControlState CreateState(HandlerState state)
        {
            return state == HandlerState.SingleSelect ? new CheckedSingleSelectState(this) : new ListBoxControlState(this, state);
        }

        public class CheckedSingleSelectState : ListBoxControlState
        {
            public CheckedSingleSelectState(CheckedListBoxControlHandler handler) : base(handler, HandlerState.SingleSelect)
            {
            }
        }
    }
}
