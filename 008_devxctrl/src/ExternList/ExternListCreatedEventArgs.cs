using System;
using cyrivo.app.list;

namespace devx.ctrl
{
    /// <summary>
    /// Die Liste, die LoadExternListSource eben erstellt hat.
    /// </summary>
    public sealed class ExternListCreatedEventArgs : EventArgs
    {
        public readonly IExternList ExternList;

        public ExternListCreatedEventArgs(IExternList externList)
        {
            ExternList = externList;
        }
    }
}
