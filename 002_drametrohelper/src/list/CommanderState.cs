namespace drametro.helper.list
{
    /// <summary>
    /// States of a command run, covering both abort and rollback.
    /// </summary>
    public enum CommanderState {Starting,
        Executing, 
        Aborted,
        Finished,
        RollBack
    }
}
