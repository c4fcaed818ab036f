using System.Windows.Forms;
using DevExpress.XtraScheduler;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Eventhandler um zu einem aussenstehende Komponente die bearbeiteten Felder mitzuteilen.
	/// </summary>
	/// <param name="e">PatientValidatorChangedEventArgs</param>
	/// <returns>void</returns>
    internal delegate void PatientValidatorChanged(PatientValidatorChangedEventArgs e);
    /// <summary>
    /// Eventhandler um zu einem aussenstehende Komponente die Store-Ereigniss mitzuteilen.
	/// </summary>
	/// <param name="e">NewPatientCreatedEventArgs</param>
	/// <returns>void</returns>
    internal delegate void PatientValidatorNewPatientCreated(NewPatientCreatedEventArgs e);
    /// <summary>
    /// Eventhandler um zu einem aussenstehende Komponente die Force-Ereigniss mitzuteilen.
	/// </summary>
	/// <param name="e">NewPatientForceSaveEventArgs</param>
	/// <returns>void</returns>
    internal delegate void PatientValidatorForceSave(NewPatientForceSaveEventArgs e);
}
