// Stand-in for DevExpress (not served by any registry): the kinds of editor buttons (Glyph: a plain button).
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Ellipsis, Down, Close, Plus, Combo, Left, Right, Delete, DropDown, Minus, OK }
}
