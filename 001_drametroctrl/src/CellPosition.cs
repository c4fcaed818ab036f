namespace drametro.ctrl
{
    /// <summary>
    /// Welche Seite einer Zelle umrandet wird. Zwilling von devx.ctrl.CellPosition (008 Rtf.cs), das noch nicht im
    /// Build von 008 steht; First/Last sind die Namen, unter denen 005 liest.
    /// </summary>
    public enum CellPosition
    {
        Left = 0,
        Middle = 1,
        Right = 2,
        First = Left,
        Last = Right
    }
}
