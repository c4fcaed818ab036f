#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// The handler gets only the event arguments, with no sender.
    /// </summary>
    public delegate void CommandListEventHandler(CommandListEventArgs e);
}
