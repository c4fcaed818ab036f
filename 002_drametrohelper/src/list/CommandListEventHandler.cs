namespace drametro.helper.list
{
    /// <summary>
    /// The handler gets only the event arguments, with no sender.
    /// </summary>
    public delegate void CommandListEventHandler(CommandListEventArgs e);
}
