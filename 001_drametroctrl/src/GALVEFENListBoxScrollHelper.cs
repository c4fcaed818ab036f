namespace drametro.ctrl
{
    /// <summary>
    /// Meldet mit VScroll, wenn die oberste sichtbare Zeile der ListBox wechselt (Mausrad, Tasten, Scrollbalken),
    /// damit ein darübergelegter Editor seiner Zeile folgen kann; der Helfer von devx.ctrl unter dem Namen, den
    /// GALVEFENUpDownListBox ruft.
    /// </summary>
    public class GALVEFENListBoxScrollHelper : cyrivo.repository.CYRIVOListBoxScrollHelper
    {
    }
}
