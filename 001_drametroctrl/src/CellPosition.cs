namespace drametro.ctrl
{
    /// <summary>
    /// Welche Seite einer Zelle umrandet wird. Zwilling von devx.ctrl.CellPosition (008 Rtf.cs); bleibt hier, weil 005
    /// und die Tests es unter drametro.ctrl lesen, mit den Namen First/Last.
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
