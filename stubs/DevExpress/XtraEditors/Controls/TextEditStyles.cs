// Stand-in for DevExpress (not served by any registry): whether an editor's text may be typed.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
}
