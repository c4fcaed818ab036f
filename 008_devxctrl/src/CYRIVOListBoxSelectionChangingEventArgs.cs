using System.ComponentModel;

namespace devx.ctrl
{
    /// <summary>
    /// Die Auswahl der Liste soll von CurrentIndex auf NewIndex wechseln; Cancel = true lässt sie stehen.
    /// </summary>
    public class CYRIVOListBoxSelectionChangingEventArgs : CancelEventArgs
    {
        public CYRIVOListBoxSelectionChangingEventArgs(int currentIndex, int newIndex)
        {
            CurrentIndex = currentIndex;
            NewIndex = newIndex;
        }

        public int CurrentIndex { get; }

        public int NewIndex { get; }
    }
}
