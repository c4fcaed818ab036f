using System;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Start durch das Praxisprogramm: Praxis-Datenbank, ihr Passwort und die Therapeuten-Nummer.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        internal static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string message = EstablishConnections(args);
            if (message != null)
            {
                MessageBox.Show(message, "Online Kalender", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 1;
            }

            Application.Run(new MainForm());
            return 0;
        }

        /// <summary>
        /// Öffnet Praxis-Datenbank, Kalender und lokalen Cache; null, wenn alles offen ist, sonst die
        /// Meldung für den Benutzer.
        /// </summary>
        internal static string EstablishConnections(string[] args)
        {
            if (args.Length != 3)
            {
                return "Aufruf: drametro.scheduler.desktop.exe <Praxis-Datenbank> <Passwort> <Therapeuten-Nummer>";
            }
            // StartMinister nimmt eine negative Nummer als "kein Therapeut angegeben".
            int therapistNr = int.TryParse(args[2], out int nr) ? nr : -1;
            try
            {
                if (new StartMinister(args[0], args[1], therapistNr).EstablishLocalConnections())
                {
                    return null;
                }
                return therapistNr < 0
                    ? "Ungültige Therapeuten-Nummer: " + args[2]
                    : "Der Online Kalender konnte für den Therapeuten " + therapistNr + " nicht geöffnet werden.";
            }
            catch (CalendarInitializeException ex)
            {
                return ex.Message;
            }
            catch (Exception ex)
            {
                return "Der Online Kalender konnte nicht gestartet werden:\r\n" + ex.Message;
            }
        }
    }
}
