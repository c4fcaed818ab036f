using System;

namespace devx.ctrl
{
    /// <summary>
    /// Ein Schaltelement der Symbolleiste verlangt, dass sein Befehl ausgeführt wird.
    /// </summary>
    public class UIStateExecuteEventArgs : EventArgs
    {
    }
}
