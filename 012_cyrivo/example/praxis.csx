// Example for 012 cyrivo.core (see README): a practice, a login, a patient's series with two sessions,
// a fee note committed, booked and reversed, and the year's fee notes as CSV.
using cyrivo.app.core;
using cyrivo.app.ds;
using cyrivo.security;
using cyrivo.xpo;

class Praxis1 : IStartUpArg
{
    public bool IsValid => true;
    public string UserName => "berger";
    public string PassWord => "Geheim1";
    public string Profession => "Physiotherapie";
    public CYRIVOObject Person { get; } = Neu<Person>(p => { p.Nachname = "Berger"; p.Vorname = "Anna"; });
    public CYRIVOObject Praxis { get; } = Neu<Praxis>(p => { p.OrganisationName = "Praxis Berger"; p.OrganisationSitz = "Wien"; });
    public CYRIVOObject PraxisAdresse { get; } = Neu<Adresse>(a => { a.Strasse = "Hauptstraße 1";
        a.Post = Neu<Post>(p => { p.ISOA3 = "AUT"; p.PLZ = "1010"; p.PostOrtName = "Wien"; }); });
    static T Neu<T>(Action<T> setzen) where T : CYRIVOObject { T o = Factory.XPO.NewEO<T>(); setzen(o); return o; }

    public static void Beispiel()
    {
        DataPortal.ConnectToDS();
        PrimeMinister.CreateAdminMandant(new Praxis1());
        UserMinister.Login("berger", "Geheim1");
        var s = new CYRIVOSession();
        Anwender ich = Factory.XPO.GetEOByKey<Anwender>(s, UserMinister.CurrentAnwender.Oid);
        // Preisliste: Krankengymnastik zu 40 Euro
        PLPosProvider preise = Anwender.GetPrivatePreisliste(ich.Oid);
        PLPos kg = preise.AddNewPLPos(preise.AddNewPLPosKtg("Therapie"));
        kg.ShortName = "KG"; kg.Bezeichnung = "Krankengymnastik"; kg.AktuellerPreis.Preis = 40m;
        preise.Save();
        // eine Patientin, ihre Serie, eine Verordnung über 6 Einheiten, zwei Behandlungen
        Person eva = Neu<Person>(p => { p.Nachname = "Huber"; p.Vorname = "Eva"; });
        eva.Save();
        Serie serie = Patient.GetPatientByPerson(eva).SerienProvider.AddNewSerie();
        Schein schein = serie.AddNewSchein(DateTime.Today.AddDays(-14));
        schein.AbgabeDatum = DateTime.Today.AddDays(-7);
        schein.AddOrActualizeVerordnung(new LPosEditValue(kg), 6);
        serie.BehandlungProvider.AddFirstBehandlung(schein);
        serie.BehandlungProvider.AddNewBehandlungWithClonedLeistung(DateTime.Today);
        // die Honorarnote: Nummer vergeben, gebucht, storniert
        EAHonorar hn = FinanzMinister.Finanz.NewHonorar(serie);
        hn.Datum = DateTime.Today; hn.Zahlungsfrist = DateTime.Today.AddDays(14); hn.Buchungskreis = (int)Zahlart.Bank;
        Console.WriteLine("{0}: {1} Euro", hn.FormatedRechnNr, hn.Betrag);
        FinanzMinister.Finanz.Commit(hn);
        hn.Einnahme.BezahltdatumPlan = DateTime.Today;
        hn.Einnahme.BringToBook();
        FinanzMinister.Finanz.Reverse(hn);
        // die Honorarnoten des Jahres als CSV
        Console.WriteLine(FinanzMinister.Finanz.GetPatHN(ich, DateTime.Today.Year));
        DataPortal.DisConnectDS();
    }
}
Praxis1.Beispiel();
