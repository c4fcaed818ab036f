namespace drametro.scheduler
{
    /// <summary>
    /// Label keys the calendar module compares appointments with, named by their use: a patient
    /// appointment fills the therapist's space (and a new one starts as a draft of it), a blocker
    /// holds the space of its resource. The values are those of AppointmentType.
    /// </summary>
    public enum AppointmentLabel
    {
        TherapistSpace = AppointmentType.Work,
        DraftTermin = AppointmentType.Work,
        SubstiSpace = AppointmentType.Blocker,
    }
}
