using System;
using System.Collections.Generic;

namespace drametro.helper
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
