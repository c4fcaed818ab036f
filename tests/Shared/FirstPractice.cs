using cyrivo.app.core;
using cyrivo.security;
using cyrivo.xpo;

namespace CyrivoTests
{
    /// <summary>
    /// The first practice and its administrator as the setup form hands them to PrimeMinister.CreateAdminMandant
    /// (linked into the cyrivo test projects).
    /// </summary>
    public class FirstPractice : IStartUpArg
    {
        public const string Benutzer = "berger", Passwort = "Geheim1";

        public FirstPractice(string profession)
        {
            Profession = profession;
        }

        public bool IsValid => true;
        public string UserName => Benutzer;
        public string PassWord => Passwort;
        public string Profession { get; }
        public CYRIVOObject Person { get; } = NewPerson(null, "Berger", "Anna");
        public CYRIVOObject Praxis { get; } = pPraxis();
        public CYRIVOObject PraxisAdresse { get; } = pAdresse();

        static CYRIVOObject pPraxis()
        {
            Praxis p = Factory.XPO.NewEO<Praxis>();
            p.OrganisationName = "Praxis Berger";
            p.OrganisationSitz = "Wien";
            return p;
        }

        static CYRIVOObject pAdresse()
        {
            Adresse a = Factory.XPO.NewEO<Adresse>();
            a.Strasse = "Hauptstraße 1";
            Post post = Factory.XPO.NewEO<Post>();
            post.ISOA3 = "AUT";
            post.PLZ = "1010";
            post.PostOrtName = "Wien";
            a.Post = post;
            return a;
        }

        /// <summary> A woman, not yet saved, in the session (without one, in a new session). </summary>
        public static Person NewPerson(CYRIVOSession session, string nachname, string vorname)
        {
            Person p = session == null ? Factory.XPO.NewEO<Person>() : Factory.XPO.NewEO<Person>(session);
            p.Nachname = nachname;
            p.Vorname = vorname;
            p.Geschlecht = (int)Sex.Weiblich;
            return p;
        }
    }
}
