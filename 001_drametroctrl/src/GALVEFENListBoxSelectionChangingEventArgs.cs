namespace drametro.ctrl
{
    using System.ComponentModel;

    public delegate void SelectedIndexChanging(object sender, GALVEFENListBoxSelectionChangingEventArgs e);

    /// <summary>
    /// Die Auswahl der Liste soll von CurrentIndex auf NewIndex wechseln; Cancel = true lässt sie stehen.
    /// </summary>
    public class GALVEFENListBoxSelectionChangingEventArgs : CancelEventArgs
    {
        public GALVEFENListBoxSelectionChangingEventArgs(int currentIndex, int newIndex)
        {
            CurrentIndex = currentIndex;
            NewIndex = newIndex;
        }

        public int CurrentIndex { get; }

        public int NewIndex { get; }
    }
}
