/*
 * A window listing the receipts of one user's register, read from the DEP in ascending receipt
 * number, one row each with number, time, kind, amount, invoice and whether it was signed. With no
 * register set up, the title says so and the list stays empty. The bottom button closes it, and
 * Escape triggers that button.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace thp.rksv.VB6
{
    /// <summary>
    /// Das Betriebsbuch der Registrierkasse eines Anwenders für den VB6-Host: die Belege seiner Kasse der Reihe nach.
    /// </summary>
    public class FRMVB6BB : Form
    {
        private readonly ListView _Belege = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public FRMVB6BB(RKSVAnwender anwender)
        {
            Text = "Betriebsbuch der Registrierkasse " + (anwender.HasKasse ? anwender.Instance : "(keine eingerichtet)") + " - " + (anwender.Vorname + " " + anwender.Nachname).Trim();
            Size = new Size(760, 420);
            StartPosition = FormStartPosition.CenterScreen;

            // Each column is 120 pixels wide; their order must match the order of the cells built
            // for each row below.
            foreach (string myColumn in new[] { "Nr", "Zeitpunkt", "Art", "Betrag", "Rechnung", "Signatur" })
            {
                _Belege.Columns.Add(myColumn, 120);
            }
            if (anwender.HasKasse)
            {
                foreach (RKSVBeleg myBeleg in new RKSVDEP(anwender).Belege)
                {
                    _Belege.Items.Add(new ListViewItem(new[] {
                        myBeleg.Nummer.ToString(CultureInfo.InvariantCulture),
                        myBeleg.Zeitpunkt.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                        myBeleg.BelegTyp == RKSVBelegTyp.StornoBeleg ? "Storno" : "Barumsatz",
                        myBeleg.Summe.ToString("0.00", CultureInfo.GetCultureInfo("de-AT")),
                        myBeleg.RechnNr,
                        myBeleg.BelegStatus == RKSVBelegStatus.SEEAusgefallen ? RKSVSEE.AusfallText : "signiert" }));
                }
            }

            Button myClose = new Button { Text = "Schließen", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            CancelButton = myClose;
            // The fill-docked list is added before the bottom-docked button, so the button claims
            // its strip first and the list fills the rest.
            Controls.Add(_Belege);
            Controls.Add(myClose);
        }
    }
}
