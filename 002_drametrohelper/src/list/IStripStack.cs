#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// Undo and Redo take a step count and report whether any value changed.
    /// </summary>
    internal interface IStripStack
    {
        bool Undo(int steps);
        bool Redo(int steps);
        void Purge();
    }
}
