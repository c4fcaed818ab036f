/*
 * Builds the help page's contact panel. The constructor runs the designer layout, then broadcasts
 * a message to obtain a 16x16 image collection for the label's inline images. It fills the
 * HTML-enabled label with support text, a homepage link and an email link. Finally it routes link
 * clicks to the mail client or to the shell.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.XtraEditors;
using DevExpress.Utils;

using cyrivo.app.core;
using cyrivo.winform.ui;

namespace cyrivo.winform.help
{
   public partial class UCHelpKontakt : XtraUserControl {
      //---------------------------------------------------------------
      public UCHelpKontakt() {
         InitializeComponent();

         // DistributeThisMsg runs first, and only then is ImageCollection16x16 read from the
         // message, so the <image=Url> tags below look up their picture in whatever collection
         // that call left there.
         AppMsgGetMainFormImageCollection16x16 msg = new AppMsgGetMainFormImageCollection16x16();
         AppMsgDirektor.App.DistributeThisMsg(msg);
         _InfoLabel.HtmlImages = msg.ImageCollection16x16;

          _InfoLabel.Text =
            "<b>Unser Support ist kostenlos!</b>" + Environment.NewLine +
            " • Hotline bei Fragen zur laufenden Arbeit" + Environment.NewLine +
            " • Beratung bei der Planung deiner Praxisgemeinschaft" + Environment.NewLine +
            " • Schulung" + Environment.NewLine +
            " • und, und ..." + Environment.NewLine +
            Environment.NewLine +
            "Unsere Homepage bietet auch viele Informationen zu unserem Verein:" + Environment.NewLine +
            " <image=Url;size=16,16;align=bottom> <href=https://muster-verein.example/index.php/menu-verein/menu-info>Verein Muster-Team</href>" + Environment.NewLine +
            Environment.NewLine +
            "<b>Hotline</b>" + Environment.NewLine +
            " • Festnetz:   01234/ 567 89" + Environment.NewLine +
            " • Handy:       0660/ 12 34 567" + Environment.NewLine +
            Environment.NewLine +
            "<b>Email</b>" + Environment.NewLine +
            " <image=Url;size=14,14;align=bottom> <href=support@muster-verein.example>support@muster-verein.example</href>";

         _InfoLabel.HyperlinkClick += delegate (object s, HyperlinkClickEventArgs e) {
            try {
               // For example, "support@muster-verein.example" contains "@", so it becomes a mailto
               // link with a preset subject, while the homepage URL goes straight to
               // Process.Start.
               if (e.Link.Contains("@")) {
                  Process.Start($@"mailto:{e.Link}?subject=Feedback an das Muster-Team");
               } else {
                  Process.Start(e.Link);
               }
            } catch (Exception e1) {
               // A failed start is shown as a warning box rather than thrown out of the click
               // handler.
               XtraMessageBox.Show(e1.Message, "Aufruf gescheitert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
         };
      }
   }
}
