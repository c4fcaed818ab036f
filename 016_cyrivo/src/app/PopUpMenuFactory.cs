/*
 * Builds DevExpress popup menus with a bold, centred caption in a given colour, and reads a bar's
 * rendered size. Each popup gets a helper subscribed to its CloseUp event. On close, that helper
 * removes the menu's items from the bar manager. The event delegate holds the helper, so it lives
 * as long as the menu's subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraEditors;
using cyrivo.security;

namespace cyrivo.app
{
    public sealed class PopUpMenuFactory
    {
        /// <summary>
        /// Internal, so code outside the assembly reaches it only through Factory.PopUpMenuFactory.
        /// </summary>
        internal PopUpMenuFactory() { }

        public PopupMenu CreatePopUpWithCaption(string caption, System.Drawing.Color foreColorCaption)
        {
            PopupMenu myPopUp = new PopupMenu();
            // The helper needs no stored reference; its CloseUp subscription keeps it alive and
            // does the cleanup.
            TheFlyingPopUpMenuKiller myKiller = new TheFlyingPopUpMenuKiller(myPopUp);
            myPopUp.MenuCaption = caption;
            myPopUp.ShowCaption = true;
            pSetDefaultMenuCaptionAppearance(myPopUp.MenuAppearance.MenuCaption, foreColorCaption);
            return myPopUp;
        }
        private void pSetDefaultMenuCaptionAppearance(DevExpress.Utils.AppearanceObject menuAppearance, Color foreColorCaption)
        {
            menuAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            menuAppearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            menuAppearance.Options.UseTextOptions = true;
            menuAppearance.ForeColor = foreColorCaption;
            menuAppearance.Options.UseForeColor = true;
            // Builds a bold font from the current one. The Use* flags make these settings apply
            // instead of the default appearance.
            menuAppearance.Font = new System.Drawing.Font(menuAppearance.Font, FontStyle.Bold);
            menuAppearance.Options.UseFont = true;
        }

        public System.Drawing.Size GetXtraBarSize(Bar bar)
        {
            // ForceInitialize makes the manager build its controls first, so the bar's control
            // exists before it is read.
            bar.Manager.ForceInitialize();
            // Reads the non-public "barControl" field of Bar by reflection. If its value is not a
            // CustomBarControl, an empty Size (0, 0) is returned.
            CustomBarControl myControl = typeof(Bar).GetField("barControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(bar) as CustomBarControl;
            if (myControl == null) { return new System.Drawing.Size(); }
            return myControl.Size;
        }

    }

    internal class TheFlyingPopUpMenuKiller
    {
        public TheFlyingPopUpMenuKiller(PopupMenu popUp)
        {
            popUp.CloseUp += pPopUpDispose;
        }

        private void pPopUpDispose(object sender, EventArgs e)
        {
            try
            {
                // The loop ends only because removing an item from the manager also drops its link
                // from the menu. Any exception during the cleanup is ignored.
                while (((PopupMenu)sender).ItemLinks.Count > 0)
                {
                    ((PopupMenu)sender).Manager.Items.Remove(((PopupMenu)sender).ItemLinks[0].Item);
                }
            }
            catch { }
        }
    }

}
