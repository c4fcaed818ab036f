namespace thp.rksv
{
    public enum RKSVBelegStatus
    {
        Signiert,
        /// <summary> Die Signatureinheit hat nicht geantwortet: der Beleg trägt statt der Signatur den Ausfalltext. </summary>
        SEEAusgefallen,
    }
}
