namespace thp.rksv
{
    /// <summary>
    /// Ein Beleg, der seinen RKSV-Anwender kennt: über ihn findet RKSVMinister die Kasse.
    /// </summary>
    public interface IRKSVBeleg
    {
        RKSVAnwender Anwender { get; }
    }
}
