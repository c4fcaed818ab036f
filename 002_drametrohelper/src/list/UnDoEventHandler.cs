namespace drametro.helper.list
{
    /// <summary>
    /// The handler gets only the undo arguments, with no sender.
    /// </summary>
    public delegate void UnDoEventHandler(UnDoEventArgs e);
}
