#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// The handler gets only the undo arguments, with no sender.
    /// </summary>
    public delegate void UnDoEventHandler(UnDoEventArgs e);
}
