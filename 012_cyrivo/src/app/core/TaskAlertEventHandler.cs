namespace cyrivo.app.core
{
	/// <summary>
	/// The handler gets only the event args and no sender.
	/// </summary>
	public delegate void TaskAlertEventHandler(TaskAlertEventArgs e);
}
