using System;
using System.Collections.Generic;

#if CYRIVO
namespace cyrivo.helper
#else
namespace drametro.helper
#endif
{
/// <summary>
/// Added and Removed carry the affected items as one batch. Changed carries no items.
/// </summary>
public interface IEvented<T>
    {
        event EventHandler<EventArgs<IEnumerable<T>>> Added;
        event EventHandler<EventArgs<IEnumerable<T>>> Removed;
        event EventHandler Changed;
    }
}
