#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// States of a command run, covering both abort and rollback.
    /// </summary>
    public enum CommanderState {Starting,
        Executing, 
        Aborted,
        Finished,
        RollBack,
        // The names under which devx.ctrl.ctrlCommandList reads the states.
        Idle = Starting,
        Working = Executing,
        Blocked = Aborted,
        Succeeded = Finished,
        Undone = RollBack
    }
}
