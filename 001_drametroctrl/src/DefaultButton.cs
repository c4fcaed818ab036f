namespace drametro.ctrl
{
    /// <summary>
    /// Die vorgewählte Schaltfläche einer Meldung (MsgBox.ShowProceed): Button1 die erste (Ja), Button2 die zweite (Nein).
    /// </summary>
    public enum DefaultButton
    {
        Button1,
        Button2
    }
}
