using System;
using System.Windows.Forms;
using cyrivo.app.ds;
using cyrivo.security;
using cyrivo.winform;
using DevExpress.XtraEditors;

namespace cyrivo.app
{
    /// <summary>
    /// Der Programmstart: verbindet mit dem Datenspeicher, richtet beim ersten Start die Praxis ein, meldet an und
    /// zeigt das Hauptfenster.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            CYRIVOLookAndFeel.Register();
            DevExpress.XtraBars.Localization.BarLocalizer.Active = new cyrivo.app.local.CYRIVOBarLocalizer();

            try
            {
                DataPortal.ConnectToDS();
            }
            catch (DataPortalException e)
            {
                XtraMessageBox.Show(e.Message, "Datenspeicher", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // Ohne Benutzer hat der Datenspeicher noch keine Praxis: erst die Ersteinrichtung.
                if (UserMinister.ListOfAllUsers().Count == 0 && new FirstSetupForm().ShowDialog() != DialogResult.OK)
                    return;

                CYRIVORibbonForm form = new CYRIVORibbonForm();
                new LogIn().DoLogIn(form);
                // Abbrechen beendet das Programm.
                if (!UserMinister.IsAuthenticated)
                    return;

                Application.Run(form);
            }
            finally
            {
                DataPortal.DisConnectDS();
            }
        }
    }
}
