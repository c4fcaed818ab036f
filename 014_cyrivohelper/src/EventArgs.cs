using System;

#if CYRIVO
namespace cyrivo.helper
#else
namespace drametro.helper
#endif
{
    /// <summary>
    /// Event arguments that carry one value, e.g. the items an <see cref="IEvented{T}"/> list added or removed.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
