using System;

#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// One value that UnDo or ReDo changed: its name, the value it has now and the one it had.
    /// </summary>
    public sealed class UnDoEventArgs : EventArgs
    {
        public UnDoEventArgs(string propertyName, object newValue, object oldValue)
        {
            PropertyName = propertyName;
            NewValue = newValue;
            OldValue = oldValue;
        }

        public string PropertyName { get; }
        public object NewValue { get; }
        public object OldValue { get; }
    }
}
