using System;

using cyrivo.app.core;
using cyrivo.app.ds;
using cyrivo.security;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Liefert den aktuellen Mandanten und die aktuelle Praxis des angemeldeten Anwenders
    /// und ermöglicht die Ersteinrichtung eines Mandanten mit Administrator.
    /// </summary>
	public static class PrimeMinister
    {
        public static Mandant CurrentMandant => PrimeMinister.CurrentPraxis?.Mandant;
        public static Praxis CurrentPraxis
        {
            get
            {
                var ui = UserMinister.CurrentUserIdentity;
                // Null when nobody is logged in; CurrentMandant passes that null on.
                return ui is null || !ui.IsAuthenticated ? null : ui.User.Anwender.Praxis;
            }
        }

        /// <summary>
        /// Ermöglicht die Einrichtung eines erste Mandanten.
        /// Der sich einloggenden Anwender erhällt Admin-Rechte.
        /// DSConfiguration muss zuvor gelesen worden sein.
        /// ConnectedToDs muss zuvor ausgeführt worden sein.
        /// </summary>
        /// <param name="arg">Daten zur Authentifizierung des Anwenders</param>
		public static void CreateAdminMandant(IStartUpArg arg)
        {
            if (!DSConfiguration.IsConfigured)
                throw new DSConfigurationException("Kein DataStore konfiguriert!");
            
            if (!arg.IsValid)
                throw new PrimeMinisterException("Ungültige Daten!");

            if (String.IsNullOrEmpty(arg.Profession))
                throw new PrimeMinisterException("Die Profession muss festgelegt werden!");

            // Logs out and reconnects so the check for existing users runs on a fresh connection.
            UserMinister.Logout();
            DataPortal.DisConnectDS();
            if (!DataPortal.ConnectToDS())
                throw new PrimeMinisterException("Keine Verbindung zum DataStore!");
            // Runs only on an empty user store; a second call throws.
            if (UserMinister.ListOfAllUsers().Count > 0)
                throw new PrimeMinisterException("Admin bereits vorhanden!");

            // The order matters: person, then tenant and practice, then Anwender, then identity
            // and Administrator role, each needing the one before.
            Person person = pCreateAndSavePerson(arg.Person);
            Mandant mandant = new Mandant(person);
            Praxis praxis = mandant.CreateNewPraxis(arg);
            Anwender anwender = Factory.XPO.NewEO<Anwender>(UserMinister.Session);
            anwender.Person = person;
            anwender.Praxis = praxis;
            anwender.ProfessionName = arg.Profession;
            anwender.Save();

            UserIdentity ui = UserMinister.CreateIdentity(person, anwender, arg.UserName, arg.PassWord);
            ui.User.Coll_Role.Add(new Administrator(UserMinister.Session));
            ui.User.Save();
        }
        private static Person pCreateAndSavePerson(CYRIVOObject person)
        {
            Person result = Factory.XPO.NewEO<Person>(UserMinister.Session);
            // Nachname and Vorname must not be null, or Trim throws; the title is turned from null
            // into a string first.
            result.Nachname = person.GetValue<String>("Nachname").Trim();
            result.Vorname = person.GetValue<String>("Vorname").Trim();
            result.Geschlecht = person.GetValue<int?>("Geschlecht");
            result.TitelVorDemNamen = cyrivo.helper.String.IfNull(person.GetValue<String>("TitelVorDemNamen")).Trim();
            result.Save();
            return result;
        }
    }
    /// <summary>
    /// This exception identifies and typifies the exceptions the prime minister throws.
    /// </summary>
	public class PrimeMinisterException : CYRIVOException
    {
        public PrimeMinisterException(String message) : base(message) { }
    }
}
