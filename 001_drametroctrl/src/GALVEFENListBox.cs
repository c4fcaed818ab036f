/*
 * A DevExpress list box that swaps in its own control handler and raises a SelectionChanging event
 * that can cancel a selection move.
 */
namespace drametro.ctrl
{
    using DevExpress.XtraEditors;

    public class GALVEFENListBox : ListBoxControl
    {
        public event SelectedIndexChanging SelectionChanging;

        protected override ListBoxControlHandler CreateHandler()
        {
            return new GALVEFENListBoxControlHandler(this);
        }

        /// <summary>
        /// Returns false when nothing is subscribed, and otherwise returns the Cancel value the
        /// handlers leave on the event args.
        /// </summary>
        internal bool CancelSelectionChanging(int currentIndex, int newIndex)
        {
            if (SelectionChanging == null)
                return false;

            GALVEFENListBoxSelectionChangingEventArgs e = new GALVEFENListBoxSelectionChangingEventArgs(currentIndex, newIndex);
            SelectionChanging(this, e);
            return e.Cancel;
        }
    }
}
