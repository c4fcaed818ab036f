/*
 * Displays appointment check information as text in an info panel that shows no image, with each
 * piece of the check info put on its own line.
 */
namespace drametro.scheduler.desktop
{
    using drametro.ctrl;

    using DevExpress.Utils.Svg;

    // ------------------------------------------------------------------------
    internal class AppointmentInfoPanelControl : InfoPanel
    {
        // --------------------------------------------------------------------
        public override SvgImage Image => null;

        // --------------------------------------------------------------------
        public void SetInformation(AppointmentCheckInfo checkInfo)
        {
            // Assigning Text replaces whatever the panel showed before rather than adding to it.
            this.Text = checkInfo.Join(System.Environment.NewLine);
        }
    }
}
