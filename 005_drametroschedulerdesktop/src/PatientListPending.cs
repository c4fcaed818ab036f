namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Platzhalter der Patientenliste, solange PatientList.cs (eigenes Issue) nicht im Build ist:
    /// eine leere Fläche, aus der nichts gezogen wird. Mit der Liste entfällt diese Datei.
    /// </summary>
    internal class PatientList : BaseControl
    {
        public string ButtonAddPatientCaption { get; set; }

        public bool HideSelectionRow { get; set; }

        public virtual bool AllowDrag { get; set; }

        public void LoadAndRefreshDataView(System.Guid? therapistGuid = null)
        {
        }
    }
}
