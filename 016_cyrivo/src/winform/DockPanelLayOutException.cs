/*
 * Exception carrying only a message, thrown when a dock panel layout cannot be loaded or resolved.
 */
using System;

namespace cyrivo.winform
{
    class DockPanelLayOutException : Exception
    {
        public DockPanelLayOutException(string message) : base(message) { }
    }
}
