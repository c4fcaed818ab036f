namespace cyrivo.app.core
{
	public enum TaskState
	{
		/// <summary>
		/// Open is 0, so a default TaskState is Open.
		/// </summary>
		Open,
		Done
	}
}
