/*
 * Reuses all of InfoPanel's painting, changing only the start colour to the repository's warning
 * colour and the symbol via the overridden Image; ChangeForeColor can still replace the colour.
 */
namespace drametro.ctrl
{
    using System.ComponentModel;
    using DevExpress.Utils.Svg;
    using drametro.repository;

    /// <summary> Warn-Leiste: wie InfoPanel, Text in der Warnfarbe, Warnsymbol </summary>
    [ToolboxItem(true)]
    public class WarningPanel : InfoPanel
    {
        public WarningPanel()
        {
            Appearance.ForeColor = Repository.Shared.Color[DefaultAppColors.Warning];
        }

        public override SvgImage Image
        {
            get { return Repository.Shared.Svg["action_warning"]; }
        }
    }
}
