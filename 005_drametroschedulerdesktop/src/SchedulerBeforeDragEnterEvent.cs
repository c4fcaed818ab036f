using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Eventhandler um zu einem aussenstehende Komponente den BeforeDragEnter-Ereigniss zu veranlassen.
	/// </summary>
	/// <param name="e">DragEventArgs</param>
	/// <returns>void</returns>
    internal delegate void SchedulerBeforeDragEnterEvent(DragEventArgs e);
}
