/*
 * Runs the practice software's business layer end to end against a real SQLite data folder, one
 * xUnit fact per area: master data, reference lists, sessions and services, contracts,
 * assessments, fee notes, bookings, trips, users, tasks and certificates. For each test the
 * constructor disconnects, deletes and recreates the data folder, creates the first practice and
 * logs in its administrator, and Dispose tears all of it down again. Static portals and ministers
 * (DataPortal, UserMinister, FinanzMinister, PinBoard) hold the connection, the logged-in user and
 * the current owner, which is why parallel runs are switched off. Small helpers build patients,
 * price positions, series, expenses and fee notes, and read the fiscal journal back in a fresh
 * session.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using cyrivo.app.core;
using cyrivo.app.ds;
using cyrivo.fso;
using cyrivo.security;
using cyrivo.xpo;
using Xunit;
using static CyrivoTests.FirstPractice;

// The data folder, the data layer and the managers are shared by every test class.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyrivoCore.Tests
{
    /// <summary>
    /// The business jobs of 012 through its own classes: each test starts on a new data folder with the
    /// first practice set up and its administrator (a physiotherapist) logged in; the extern lists
    /// (EL/*.sqlite beside the library) are written once.
    /// </summary>
    public class BusinessTests : IDisposable
    {
        /// <summary>
        /// Data folder from the configuration; it is wiped and recreated around every test, so
        /// nothing carries over from one test to the next.
        /// </summary>
        readonly Folder _DS = DSConfiguration.DSFolder;
        /// <summary>
        /// Session owned by the test instance; the administrator's Anwender is loaded into it, and
        /// Dispose disposes it.
        /// </summary>
        readonly CYRIVOSession _S;
        /// <summary>
        /// The logged-in administrator's Anwender, reloaded into _S so that changes made through it
        /// are saved by that session.
        /// </summary>
        readonly Anwender _Anw;
        /// <summary>
        /// Read once for the class, so every relative date in a test (AddDays(-10) and so on)
        /// counts from the same day.
        /// </summary>
        static readonly DateTime Heute = DateTime.Today;

        public BusinessTests()
        {
            // The extern lists sit beside the library rather than in the data folder, so they
            // survive the folder deletion and are written only on the first run.
            pWriteExternLists();
            // Disconnects before deleting, because the folder's data file cannot be removed while
            // the data layer still holds it open.
            DataPortal.DisConnectDS();
            if (System.IO.Directory.Exists(_DS.FullPath)) System.IO.Directory.Delete(_DS.FullPath, true);
            _DS.Create();
            // An empty configuration file is written before connecting, so ConnectToDS finds a
            // data folder that has a configuration but no content yet.
            _DS.File(DSConfiguration.DSConfigFileName).WriteText("");
            DataPortal.ConnectToDS();
            // Creates the administrator mandant and practice from the FirstPractice fixture, whose
            // profession is physiotherapy; the master-data test later checks the practice name it
            // gives.
            PrimeMinister.CreateAdminMandant(new CyrivoTests.FirstPractice("Physiotherapie"));
            // Benutzer and Passwort come from the statically imported FirstPractice fixture; after
            // this call UserMinister.CurrentAnwender is set.
            UserMinister.Login(Benutzer, Passwort);
            _S = new CYRIVOSession();
            _Anw = Factory.XPO.GetEOByKey<Anwender>(_S, UserMinister.CurrentAnwender.Oid);
        }

        /// <summary>
        /// Undoes the constructor in reverse order, so the next test can delete the folder and
        /// connect again.
        /// </summary>
        public void Dispose()
        {
            // Clears the pin-board owner that the task test sets, so no task owner carries into
            // the next test.
            PinBoard.Task.Owner = Guid.Empty;
            // the objects of this data file are gone: the message buses leave them out
            Session global = Factory.XPO.GlobalSession;
            DataPortal.DisConnectDS();
            global.Dispose();
            _S.Dispose();
            // Connection pooling keeps SQLite files open after their connections are closed;
            // clearing the pools releases those handles so the directory delete below can succeed.
            SQLiteConnection.ClearAllPools();
            if (System.IO.Directory.Exists(_DS.FullPath)) System.IO.Directory.Delete(_DS.FullPath, true);
        }

        /// <summary>
        /// Writes three SQLite reference lists (FACH, KAT, SVT), each holding a table named Daten,
        /// with just enough rows for the reference-list and contract tests.
        /// </summary>
        static void pWriteExternLists()
        {
            Folder el = AppConfiguration.App.ExternListFolder;
            // The SVT file alone stands for all three lists: if it exists, the method assumes FACH
            // and KAT were written with it.
            if (el.File("SVT.sqlite").Exists) return;
            el.Create();
            // The Ergotherapie row carries a Liquidated date, which is why exactly one therapy
            // specialty stays active and exactly one is liquidated.
            pList(el, "FACH", "ID INTEGER PRIMARY KEY, KtgNr INTEGER, KtgFACH TEXT, Bezeichnung TEXT, Code INTEGER, Liquidated TEXT",
                "(1, 1, 'Therapie', 'Physiotherapie', 71, NULL)", "(2, 1, 'Therapie', 'Ergotherapie', 72, '2010-01-01')", "(3, 2, 'Arzt', 'Allgemeinmedizin', 1, NULL)");
            pList(el, "KAT", "ID INTEGER PRIMARY KEY, KtgKAT TEXT, Bezeichnung TEXT, Code INTEGER, \"ISO-A2\" TEXT, \"ISO-A3\" TEXT, Liquidated TEXT",
                "(1, 'Versichertenkategorie', 'Erwerbstätige', 1, 'AT', 'AUT', NULL)", "(2, 'EKVK', 'Deutschland', 90, NULL, 'DEU', NULL)");
            // Of the two insurers, row 1 is liquidated at the end of 2019 and row 9 is still open,
            // so only one insurer counts as recent.
            pList(el, "SVT", "ID INTEGER PRIMARY KEY, KtgSVT TEXT, Name TEXT, ShortName TEXT, VSTR TEXT, UID TEXT, Liquidated TEXT",
                "(1, 'GKK', 'Wiener Gebietskrankenkasse', 'WGKK', '11', 'U1', '2019-12-31')", "(9, 'GKK', 'Österreichische Gesundheitskasse', 'ÖGK', '19', 'U9', NULL)");
        }

        /// <summary>
        /// Opening the connection creates the .sqlite file; the CREATE TABLE and the multi-row
        /// INSERT then run as one command text, with every row literal joined by commas.
        /// </summary>
        static void pList(Folder el, string name, string columns, params string[] rows)
        {
            using (var c = new SQLiteConnection("Data Source=" + el.File(name + ".sqlite").FullPath))
            {
                c.Open();
                // Columns and rows are spliced into the SQL as text, so each row string has to be
                // a complete parenthesised SQLite value list.
                using (var cmd = new SQLiteCommand("CREATE TABLE Daten (" + columns + "); INSERT INTO Daten VALUES " + string.Join(", ", rows), c))
                    cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates an object in the given session or, when none is passed, in a new one; the setter
        /// runs before the object is returned, so required links such as an Anwender are set right
        /// away.
        /// </summary>
        static T pNeu<T>(Action<T> setzen, CYRIVOSession s = null) where T : CYRIVOObject
        {
            T o = Factory.XPO.NewEO<T>(s ?? new CYRIVOSession());
            setzen(o);
            return o;
        }

        /// <summary>
        /// Creates an expense for the administrator and tries to book it at once; the caller checks
        /// Gebucht or ErrorInfoList to see whether the booking was accepted, for example in a
        /// closed year.
        /// </summary>
        EAAusgabe pAusgabe(string bezeichnung, decimal betrag, DateTime bezahlt)
        {
            EAAusgabe ausgabe = FinanzMinister.Finanz.NewAusgabe(_Anw);
            ausgabe.Bezeichnung = bezeichnung;
            ausgabe.Betrag = betrag;
            ausgabe.BezahltdatumPlan = bezahlt;
            ausgabe.BringToBook();
            return ausgabe;
        }

        /// <summary>
        /// The person is saved before the patient is looked up, and GetPatientByPerson is expected
        /// to hand back the same Patient for the same person.
        /// </summary>
        Patient pPatient(string nachname = "Huber")
        {
            Person p = NewPerson(_S, nachname, "Eva");
            p.Save();
            return Patient.GetPatientByPerson(p);
        }

        /// <summary> A price-list position of its own group; the price starts today. </summary>
        static PLPos pPos(PLPosProvider liste, string kurz, decimal preis)
        {
            // Each position gets a group of its own named after its short name; the price is set
            // on the current price entry, which starts today.
            PLPos pos = liste.AddNewPLPos(liste.AddNewPLPosKtg(kurz));
            pos.ShortName = kurz; pos.Bezeichnung = kurz + "-Einheit"; pos.AktuellerPreis.Preis = preis;
            liste.Save();
            return pos;
        }

        /// <summary> A series with a prescription of 10 units of the position, handed in 10 days ago, and its first session. </summary>
        Serie pSerieMitBehandlung(PLPos pos, out Schein schein)
        {
            // Works on a newly saved patient each call, so every series is that patient's first
            // ("Serie 1 von 1").
            Serie serie = pPatient().SerienProvider.AddNewSerie();
            // The prescription is dated 20 days back and handed in 10 days back; the first session
            // lands on the hand-in date, which is where the services test looks it up.
            schein = serie.AddNewSchein(Heute.AddDays(-20));
            schein.AbgabeDatum = Heute.AddDays(-10);
            // Ten units of the position; each service given in a session lowers the open count by
            // its quantity.
            schein.AddOrActualizeVerordnung(new LPosEditValue(pos), 10);
            serie.BehandlungProvider.AddFirstBehandlung(schein);
            return serie;
        }

        /// <summary>
        /// Reads the whole fiscal journal in a fresh session, so it sees only what has been
        /// committed, sorted by Oid (creation order); with an Anwender given, only that user's
        /// entries are kept.
        /// </summary>
        static EAFiskalJournal[] pJournal(Anwender anwender = null)
        {
            var all = new XPCollection<EAFiskalJournal>(new CYRIVOSession()).OrderBy(j => j.Oid);
            // Filters by comparing Oids, because the journal entries live in a different session
            // from the Anwender that is passed in.
            return all.Where(j => anwender == null || j.Anwender.Oid == anwender.Oid).ToArray();
        }

        [Fact]
        public void MasterDataIsValidatedAndStored()
        {
            Person p = NewPerson(_S, "Huber", "Eva");
            p.Geburtsdatum = new DateTime(1980, 1, 1);
            p.Save();
            Patient patient = Patient.GetPatientByPerson(p);
            // The same Patient instance has to come back for the same person, not a second
            // patient.
            Assert.Same(patient, Patient.GetPatientByPerson(p));
            // Austrian social-insurance number: the 4th digit checks the other three and the birth date
            patient.SozVersNr = "1238";
            Assert.Contains(patient.ErrorInfoList, e => e.ErrorText == "Die SozVersNr und das Geburtsdatum stimmen nicht überein.");
            // 1237 matches the birth date of 1 January 1980, so the error from 1238 goes away.
            patient.SozVersNr = "1237";
            Assert.True(patient.IsValid);
            // The full number is the four digits followed by the birth date as ddMMyy: 1237 and
            // 01.01.80 give 1237-010180.
            Assert.Equal("1237-010180", patient.FullSozVersNr);
            // CheckVPNr is a pure check on the digit string: the test expects 123450 to pass and
            // 123456 to fail.
            Assert.True(ValidationVPNr.CheckVPNr("123450") && !ValidationVPNr.CheckVPNr("123456"));

            Adresse wohnung = p.WohnAdresse;
            wohnung.Strasse = "Gasse 2"; wohnung.Post.PLZ = "8010"; wohnung.Post.PostOrtName = "Graz";
            Kontakt mail = p.KontaktProvider.GetNewKontakt("Email");
            mail.KontaktInformation = "eva.huber";
            // a doubtful address is only a warning
            Assert.True(mail.IsValid);
            Assert.Contains(mail.ErrorInfoList, e => e.Severity == cyrivo.xpo.validation.ValidationSeverity.Warning);
            p.RelationshipProvider.GetNewRelationship("Familie").RelationshipInformation = "Tochter Lena";
            AndereKK kk = pNeu<AndereKK>(k => { k.Anwender = _Anw; k.ShortName = "PV"; }, _S);
            // GetUniqueBezeichnung proposes a free name; saving the patient further down stores
            // this insurer too, because it was made in the same session _S.
            kk.Bezeichnung = kk.GetUniqueBezeichnung();
            // One save of the patient stores the person, address, contact, relationship and
            // insurer, all of which were created in session _S.
            patient.Save();

            // A fresh session makes the reads below come from the stored data rather than from the
            // objects still held in memory.
            var s = new CYRIVOSession();
            Person found = Factory.XPO.GetEOByKey<Person>(s, p.Oid);
            Assert.Equal("1237", found.Patient.SozVersNr);
            Assert.Equal("Gasse 2, 8010 Graz", found.WohnAdresse.FullAdresse);
            Assert.Equal("eva.huber", found.KontaktProvider.GetKontaktOrNew("Email").KontaktInformation);
            Assert.Equal("Tochter Lena", found.RelationshipProvider.GetRelationshipOrNew("Familie").RelationshipInformation);
            // other insurers are named uniquely
            AndereKK zweite = pNeu<AndereKK>(k => { k.Anwender = Factory.XPO.GetEOByKey<Anwender>(s, _Anw.Oid); k.ShortName = "PV2"; }, s);
            // The first insurer already holds "Private Versicherung 1", so the next free name
            // proposed is number 2.
            Assert.Equal("Private Versicherung 2", zweite.GetUniqueBezeichnung());
            zweite.Bezeichnung = "Private Versicherung 1";
            // Setting a name that is already taken by hand makes the object invalid, as opposed to
            // the proposed name.
            Assert.False(zweite.IsValid);

            Assert.Equal("Berger", PrimeMinister.CurrentMandant.Person.Nachname);
            Assert.Equal("Praxis Berger", PrimeMinister.CurrentPraxis.OrganisationName);
        }

        [Fact]
        public void ReferenceListsComeFromTheExternListFiles()
        {
            // Ergotherapie is a therapy too but liquidated, so Physiotherapie is the only entry
            // left in TherapieFACHs.
            Assert.Equal("Physiotherapie", Assert.Single(FACHList.TherapieFACHs).Bezeichnung);
            Assert.Equal("Allgemeinmedizin", FACHList.GetFACHbyCode(1).Bezeichnung);
            Assert.Single(FACHList.LiquidatedFACHs);
            Assert.False(KATList.GetKAT(1).IsAuslaender);
            Assert.True(Assert.Single(KATList.EKVKKATs).IsAuslaender);
            // The test expects SVT.VGKK to resolve to the insurer row with the short name ÖGK.
            Assert.Equal("ÖGK", SVT.VGKK.ShortName);
            // WGKK's Liquidated date of 31 December 2019 makes it count as liquidated on 1 January
            // 2020.
            Assert.True(SVT.WGKK.IsLiquidated(new DateTime(2020, 1, 1)));
            // Only the insurer without a Liquidated date counts as recent.
            Assert.Equal(SVT.VGKK, Assert.Single(SVTList.RecentSVTs));
            Assert.Equal(5, new BSARTList().Count);
            Assert.Equal("Verordnung zur Therapie", BSARTList.GetScheinName(9, 8));
            // For a Vorarlberg practice the default slip type is BSART 9 with GRUVU 8, the pair
            // that is named "Verordnung zur Therapie" just above.
            Assert.Equal((9, 8), (BSARTList.Default(DVPBLND.Vorarlberg).BSART, BSARTList.Default(DVPBLND.Vorarlberg).GRUVU));
            Assert.Contains(ProfessionBase.Empty, ProfessionList.Professions);
            Assert.Equal("Anschrift", KtgAdresseList.KtgAdresses.DefaultKtgAdresse.Name);
        }

        [Fact]
        public void SessionsAndServicesFollowThePrescriptionAndAreJournaled()
        {
            // Price list of the administrator; pPos saves each new position into it.
            PLPosProvider liste = Anwender.GetPrivatePreisliste(_Anw.Oid);
            PLPos kg = pPos(liste, "KG", 40m);
            // an older tariff: services dated before today are charged at it, not at today's price
            PLPosPreis alt = kg.AddPreis();
            // This tariff begins 60 days back, and the current one from pPos begins today, so
            // dates in between fall on the 35 price.
            alt.Beginn = Heute.AddDays(-60);
            alt.Preis = 35m;
            liste.Save();

            Serie serie = pSerieMitBehandlung(kg, out Schein schein);
            Assert.Equal("Serie 1 von 1", serie.SerienBeschriftung);
            Verordnung vo = Assert.Single(schein.VOEditValue.Verordnungen);
            Assert.Equal(10, vo.Anzahl);
            Behandlung erste = serie.BehandlungProvider.GetBehandlung(Heute.AddDays(-10));
            Leistung l = Assert.Single(erste.LeistungProvider.Cast<Leistung>());
            // The service is dated 10 days back, which lies inside the older tariff (from day -60
            // until today), so it is charged 35 and not 40; it also has to point to the
            // prescription it was given under.
            Assert.Equal((35m, schein.Oid), (l.Preis.Value, l.Schein.Oid));
            // Ten prescribed units minus the one service of the first session leave 9 open.
            Assert.Equal(9, schein.AnzahlOffen(vo));

            // a later session takes the services of the one before; no second session on a day
            Behandlung zweite = serie.BehandlungProvider.AddNewBehandlungWithClonedLeistung(Heute.AddDays(-3));
            Assert.Equal(1, zweite.LeistungProvider.Count);
            // The cloned service in the second session uses up another unit: 10 − 2 = 8.
            Assert.Equal(8, schein.AnzahlOffen(vo));
            // A second session on a day that already has one comes back as null.
            Assert.Null(serie.BehandlungProvider.AddNewBehandlungWithClonedLeistung(Heute.AddDays(-3)));
            // the same position only once a session
            Assert.Null(zweite.LeistungProvider.AddLeistungClone(l));

            // Deleting the cloned service gives its unit back, so after saving the open count is 9
            // again.
            Assert.True(zweite.LeistungProvider.DeleteLeistung(((Leistung)zweite.LeistungProvider[0]).Oid));
            serie.Save();
            Assert.Equal(9, schein.AnzahlOffen(vo));
            // The journal holds one entry for each service created and one for the deletion, in
            // that order, and their journal numbers run 1, 2, 3.
            Assert.Equal(new[] { "Leistung: New", "Leistung: New", "Leistung: Deleted" }, pJournal().Select(j => j.Vorgang));
            Assert.Equal(new[] { 1, 2, 3 }, pJournal().Select(j => j.JournalNr));
        }

        [Fact]
        public void ContractServicesNeedAContractAndThePrescriptionDate()
        {
            // Setting the practice to Vorarlberg decides the default insurer of the new contract
            // and the slip type used further down.
            _Anw.Praxis.BLNDA = (int)DVPBLND.Vorarlberg;
            _Anw.VPNr = "123450";
            VPContract vertrag = _Anw.VPContractProvider.AddNewVPContract();
            vertrag.Beginn = Heute.AddDays(-30); vertrag.Bezeichnung = "ÖGK Physiotherapie";
            vertrag.ABZR = (int)DVPABRZeitraum.Quartal; vertrag.ABRArt = (int)DVPABRArt.Datentraeger;
            _Anw.Save();
            // No insurer was set on this contract, so it takes VGKK, the expected value for a
            // Vorarlberg practice.
            Assert.Equal(SVT.VGKK, vertrag.SVTA);
            Assert.Same(vertrag, _Anw.VPContractProvider.GetSVTAContract(SVT.VGKK.ID, Heute));
            // The contract begins 30 days back, so a lookup 31 days back finds nothing.
            Assert.Null(_Anw.VPContractProvider.GetContract(0, Heute.AddDays(-31)));
            PLPos vpPos = pPos(vertrag.PLPosProvider, "VP-KG", 30m);
            // A position on a contract's own price list counts as a contract (VP) position.
            Assert.True(vpPos.IsVP);

            Serie serie = pPatient().SerienProvider.AddNewSerie();
            Schein schein = serie.AddNewSchein(Heute.AddDays(-5));
            schein.VPContractEditValue = new VPContractEditValue(vertrag);
            // Linking the slip to the contract gives the slip that contract's insurer.
            Assert.Equal(SVT.VGKK, schein.SVTA);
            // on a contract slip a hand-in date before the prescription moves up to it
            schein.AbgabeDatum = Heute.AddDays(-8);
            // The hand-in date (day −8) lies before the prescription (day −5), so on a contract
            // slip it is moved up to day −5.
            Assert.Equal(Heute.AddDays(-5), schein.AbgabeDatum);
            // A contract slip has a different slip type from the private default and is named
            // "Überweisung zur Therapie".
            Assert.Equal("Überweisung zur Therapie", BSARTList.GetScheinName(schein.BSART.Value, schein.GRUVU.Value));
            schein.AddOrActualizeVerordnung(new LPosEditValue(vpPos), 2);
            // A position from the private price list is refused on a contract slip with an
            // exception.
            Assert.Throws<Exception>(() => schein.AddOrActualizeVerordnung(new LPosEditValue(pPos(Anwender.GetPrivatePreisliste(_Anw.Oid), "KG", 40m))));

            Behandlung b = serie.BehandlungProvider.AddFirstBehandlung(schein);
            Leistung vp = (Leistung)b.LeistungProvider[0];
            // The first session takes the prescribed contract service and the session has to be
            // valid.
            Assert.True(vp.IsVP && b.IsValid);
            // no contract service before the prescription date, and no more than prescribed
            Assert.Null(serie.BehandlungProvider.AddNewBehandlung(Heute.AddDays(-6)).LeistungProvider.AddLeistungClone(vp));
            // Day −2 is after the prescription date and uses the second of the two units.
            Assert.NotNull(serie.BehandlungProvider.AddNewBehandlung(Heute.AddDays(-2)).LeistungProvider.AddLeistungClone(vp));
            // A third unit would exceed the prescribed 2, so the clone is refused.
            Assert.Null(serie.BehandlungProvider.AddNewBehandlung(Heute.AddDays(-1)).LeistungProvider.AddLeistungClone(vp));
            serie.Save();
            // Both prescribed units are given now: 2 − 2 = 0 open.
            Assert.Equal(0, schein.AnzahlOffen(new LPosEditValue(vpPos)));

            // the open contract services by prescription, checked for the insurer's billing
            VPScheinEditValue offen = Assert.Single(vertrag.GetNewAbrechnung().Scheine);
            Assert.Equal(2, offen.Leistungen.Count);
            var pruefung = new DefaultVPFaktura(vertrag);
            pruefung.ValidateScheine(new System.Collections.Generic.List<VPScheinEditValue> { offen });
            // Validity is a flag set: the slip lacks an insured category and a referring doctor,
            // so both flags are set together while every service is OK.
            Assert.Equal(VPScheinInvalid.Versichertenkategorie_ungueltig | VPScheinInvalid.Zuweiser_fehlt, offen.Validity);
            Assert.All(offen.Leistungen, x => Assert.Equal(VPLeistungInvalid.OK, x.Validity));
            // Giving the slip an insured category clears that flag on revalidation, and only the
            // missing referrer stays.
            schein.KATEditValue = new KATEditValue(KATList.GetKAT(1));
            pruefung.ValidateScheine(new System.Collections.Generic.List<VPScheinEditValue> { offen });
            Assert.Equal(VPScheinInvalid.Zuweiser_fehlt, offen.Validity);
            // contract services are not billed on a fee note: it stays empty and is dropped
            EAHonorar leer = FinanzMinister.Finanz.NewHonorar(serie);
            Assert.Contains(leer.ErrorInfoList, e => e.ErrorText == "Es gibt weder Leistungen zu verrechnen noch Teilrechnungen anzurechnen.");
            // Marking the empty fee note as not persistable keeps the following save of the series
            // from storing it.
            leer.Persistable = false;
            serie.Save();

            // an ended contract does not hide another insurer's running one
            Assert.True(vertrag.Dismiss(Heute.AddDays(-1)));
            VPContract wien = _Anw.VPContractProvider.AddNewVPContract();
            wien.SVTA = SVT.WGKK; wien.Beginn = Heute.AddDays(-30); wien.Bezeichnung = "WGKK Physiotherapie";
            wien.ABZR = (int)DVPABRZeitraum.Quartal; wien.ABRArt = (int)DVPABRArt.Datentraeger;
            _Anw.Save();
            // Read back through a fresh session, the running contract for today is the WGKK one,
            // not the one ended yesterday.
            Assert.Equal(wien.Oid, Factory.XPO.GetEOByKey<Anwender>(new CYRIVOSession(), _Anw.Oid).VPContractProvider.GetContract(0, Heute)?.Oid);
        }

        [Fact]
        public void AssessmentsAreOfferedCopiedAndDocumented()
        {
            AssessmentMinister am = _Anw.AssessmentMinister;
            // The default assessment offered to a physiotherapist has the type name
            // StandardAssessmentPT.
            Assessment pt = am.ApplicableAssessments.GetDefaultAssessment();
            Assert.Equal("StandardAssessmentPT", pt.TypeName);
            Assert.NotNull(am.ApplicableAssessments.GetStandardDokuAssessment());
            Assessment eigenes = am.AddNewAssessment("Schulter");
            // A copy is named after the original with "-Kopie" added.
            Assessment kopie = am.CopyAssessment(am.ApplicableAssessments.GetStandardDokuAssessment());
            Assert.Equal("Behandlungsdokumentation-Kopie", kopie.Bezeichnung);
            am.OfferThis(new[] { eigenes });
            // Offering the own assessment puts it beside the default one; sorting by Oid makes the
            // order match creation order.
            Assert.Equal(new[] { pt, eigenes }, am.ApplicableAssessments.OfferedAssessments.Cast<Assessment>().OrderBy(a => a.Oid));
            // Only one assessment is the default: setting the own one clears the flag on the
            // previous default.
            am.SetDefault(eigenes);
            Assert.Same(eigenes, am.ApplicableAssessments.GetDefaultAssessment());
            Assert.False(pt.Default);
            am.RemoveAssessment(kopie);
            Assert.Null(am.ApplicableAssessments.GetAssessmentByKey(kopie.Oid));
            // Removing an assessment that is in use as the offered standard is refused with a
            // CYRIVOObjectException, while the unused copy is removed.
            Assert.Throws<CYRIVOObjectException>(() => am.RemoveAssessment(pt));

            // value tables as text: "value|label|…"
            IAssmItemValueRange range = PunkteWerteParser.Parse<int>("0|keine|10|stark");
            Assert.Equal(new object[] { 0, 10 }, range.Cast<IAssmItemValueRangePair>().Select(p => p.Value));
            range.Cast<IAssmItemValueRangePair>().Last().Beschriftung = "sehr stark";
            // Writing the range back produces the same pipe format with the changed label in
            // place.
            Assert.Equal("0|keine|10|sehr stark", PunkteWerteParser.WriteValueRangeConfiguration(range));

            // findings of a series on a form: one row an item, one column a finding
            Serie serie = pPatient().SerienProvider.AddNewSerie();
            serie.BefundProvider.AddNewBefund(pt);
            XPCollBefundInfo befunde = serie.BefundProvider.GetOrderedBefunde(pt);
            // One row for each item of the standard form, in form order, and one finding column so
            // far.
            Assert.Equal(new[] { "Anamnese:", "Befund:", "Therapieziel:", "Maßnahmen:" }, befunde.Select(r => r.Bezeichnung));
            Assert.Equal(1, befunde.BefundCount);

            // the documentation grid: one row a session, one column a form item (made at run time)
            serie.BehandlungProvider.AddNewBehandlung(Heute.AddDays(-2));
            // The documentation grid is requested by message: DistributeThisMsg hands it to
            // whoever answers, and the answer is left in the message.
            var msg = new AppMsgBehandlungGetBehDokuInfo(serie);
            AppMsgDirektor.App.DistributeThisMsg(msg);
            XPCollBehInfo grid = msg.CollBehDokuInfo;
            Assert.Equal("Behandlungsdokumentation", grid.Assessment.Bezeichnung);
            // The grid is built from the series' sessions, so the session added after the request
            // still appears in it, giving 2 rows.
            serie.BehandlungProvider.AddNewBehandlung(Heute.AddDays(-1));
            Assert.Equal(2, grid.Count);
            // The grid's columns are properties created at run time, named after the form item's
            // order number.
            Assert.NotNull(grid[0].ClassInfo.FindMember(BehInfo.GetPropertyNameFromOrder(1)));
        }

        /// <summary>
        /// Fills in what a fee note needs to be valid (date today, 14 days to pay, bank) and checks
        /// that the number already carries the HN- prefix before it is committed.
        /// </summary>
        EAHonorar pHonorar(Serie serie)
        {
            EAHonorar hn = FinanzMinister.Finanz.NewHonorar(serie);
            hn.Datum = Heute; hn.Zahlungsfrist = Heute.AddDays(14); hn.Buchungskreis = (int)Zahlart.Bank;
            Assert.StartsWith("HN-", hn.FormatedRechnNr);
            return hn;
        }

        [Fact]
        public void FeeNotesAreNumberedRemindedBookedAndReversed()
        {
            Serie serie = pSerieMitBehandlung(pPos(Anwender.GetPrivatePreisliste(_Anw.Oid), "KG", 40m), out Schein schein);
            EAHonorar hn = pHonorar(serie);
            // One KG service at 40 gives a total of 40 and an amount due of 40.
            Assert.Equal((40m, 40m), (hn.GesamtBetrag.Value, hn.Betrag.Value));
            FinanzMinister.Finanz.Commit(hn);
            int jahr = Heute.Year;
            // The number is made of prefix, Anwender Oid, a three-digit sequence and the year:
            // with Oid 1 the first note of the year reads HN-1001 followed by the year.
            Assert.Equal("HN-" + _Anw.Oid + "001" + jahr, hn.FormatedRechnNr);
            // A committed fee note marks its services as invoiced, so they cannot be billed a
            // second time.
            Assert.True(Assert.Single(schein.Coll_Leistung.Cast<Leistung>()).HasFaktura);
            // nothing left to bill
            EAHonorar leer = FinanzMinister.Finanz.NewHonorar(serie);
            Assert.False(leer.IsValid);
            leer.Persistable = false;

            // Reminder level 2 is given a fee of 7.50, while level 1 keeps its default of 0.
            FinanzMinister.Finanz.SetMahngebuehr(_Anw, 2, 7.5m);
            EAMahnung erste = FinanzMinister.Finanz.NewMahnung(hn);
            // The first reminder is level 1 and asks for the open 40 with no fee.
            Assert.Equal((1, 40m), (erste.Mahnstufe.Value, erste.Betrag.Value));
            Assert.StartsWith("MA-", erste.FormatedRechnNr);
            FinanzMinister.Finanz.Commit(erste);
            EAMahnung zweite = FinanzMinister.Finanz.NewMahnung(hn);
            // The second reminder is level 2 and adds its fee: 40 + 7.50 = 47.50.
            Assert.Equal((2, 47.5m), (zweite.Mahnstufe.Value, zweite.Betrag.Value));
            // Only the committed first reminder counts on the income; the second one is still
            // uncommitted.
            Assert.Equal(1, hn.Einnahme.Mahnstufe);

            hn.Einnahme.BezahltdatumPlan = Heute;
            hn.Einnahme.BringToBook();
            // Booking the income gives it booking number 1, the first booking of the data file.
            Assert.Equal((true, 1), (hn.Einnahme.Gebucht, hn.Einnahme.BuchungNr.Value));
            Assert.Equal(40m, FinanzMinister.Finanz.GetEinnahmeSumme(_Anw));

            FinanzMinister.Finanz.Reverse(hn);
            Assert.True(hn.Storniert);
            // The reversal gets an ST- number on the same scheme, the negative amount, and its own
            // income booking with number 2.
            Assert.Equal(("ST-" + _Anw.Oid + "001" + jahr, -40m, 2), (hn.Storno.FormatedRechnNr, hn.Storno.Betrag.Value, hn.Storno.Einnahme.BuchungNr.Value));
            // A reversal cannot itself be reversed.
            Assert.Throws<Exception>(() => FinanzMinister.Finanz.Reverse(hn.Storno));
            // the services are free again
            Assert.False(Assert.Single(schein.Coll_Leistung.Cast<Leistung>()).HasFaktura);
            // Both the original note and its reversal are journaled, each followed by its income
            // booking.
            Assert.Equal(new[] { "Leistung: New", "Faktura: OP", "Mahnung", "Buchung: Einnahme", "Faktura: Storno", "Buchung: Einnahme" }, pJournal().Select(j => j.Vorgang));

            // a service given twice is listed with its whole amount
            Serie serie2 = pSerieMitBehandlung(pPos(Anwender.GetPrivatePreisliste(_Anw.Oid), "MT", 30m), out Schein schein2);
            Assert.Single(schein2.Coll_Leistung.Cast<Leistung>()).Anzahl = 2;
            // One service with a quantity of 2 is listed as a single line with the full amount: 2
            // × 30 = 60,00, written with a decimal comma.
            Assert.Equal("2 x MT-Einheit (60,00)", pHonorar(serie2).Faktura.ToString());
        }

        [Fact]
        public void OtherFeesAndExpensesAreBookedUntilTheYearIsClosed()
        {
            // cash only today: a back-dated fee (in a session of its own) is refused, nothing of it is stored
            EASonstHonorar rueckdatiert = FinanzMinister.Finanz.NewHonorar(Factory.XPO.GetEOByKey<Anwender>(new CYRIVOSession(), _Anw.Oid));
            rueckdatiert.Rabatt = 10m;   // a discount typed before the amount
            rueckdatiert.Bezeichnung = "Kurs"; rueckdatiert.Betrag = 240m; rueckdatiert.Buchungskreis = (int)Zahlart.Bar;
            rueckdatiert.Einnahme.BezahltdatumPlan = Heute.AddDays(-2);
            // Booking cash with a payment date two days back throws, and the reason is left in the
            // error list.
            Assert.ThrowsAny<Exception>(() => rueckdatiert.Einnahme.BringToBook());
            Assert.Contains(rueckdatiert.Einnahme.ErrorInfoList, e => e.ErrorText == "Barzahlungen sind nur mit heutigem Datum möglich.");

            EASonstHonorar sonst = FinanzMinister.Finanz.NewHonorar(_Anw);
            sonst.Bezeichnung = "Vortrag"; sonst.Betrag = 120m; sonst.Buchungskreis = (int)Zahlart.Bar;
            sonst.Einnahme.BezahltdatumPlan = Heute;
            // Booking the income also commits the fee note itself.
            sonst.Einnahme.BringToBook();
            Assert.True(sonst.Commited && sonst.Einnahme.Gebucht);
            Assert.StartsWith("SH-", sonst.FormatedRechnNr);

            EAAusgabe ausgabe = pAusgabe("Therapieband", 19.9m, Heute);
            // The refused back-dated fee booked nothing, so the cash fee took booking number 1 and
            // this expense takes 2.
            Assert.Equal(2, ausgabe.BuchungNr);
            FinanzMinister.Finanz.Reverse(ausgabe);
            Assert.True(ausgabe.Storniert);

            // closing last year (clamped to it) locks its bookings
            EAAusgabe vorjahr = pAusgabe("Liege", 300m, new DateTime(Heute.Year - 1, 12, 31));
            Assert.True(vorjahr.CanReverse);
            // Asking to close a year in the future is clamped to last year.
            FinanzMinister.Finanz.SetAbgeschlossenerJahrgang(_Anw, Heute.Year + 5);
            Assert.Equal(Heute.Year - 1, FinanzMinister.Finanz.GetAbgeschlossenerJahrgang(_Anw));
            Assert.Contains(pJournal(), j => j.Vorgang == "Jahresabschluss" && j.Beleg == "AbgeschlossenesJahr = " + (Heute.Year - 1));
            // Once the year is closed its bookings can no longer be reversed, while this year's
            // stay open.
            Assert.False(vorjahr.CanReverse);
            Assert.False(sonst.Einnahme.IsAbgeschlossen);
            // A new booking dated in the closed year stays unbooked and gets an error instead of
            // an exception.
            EAAusgabe spaet = pAusgabe("Liege 2", 300m, new DateTime(Heute.Year - 1, 12, 30));
            Assert.False(spaet.Gebucht);
            Assert.Contains(spaet.ErrorInfoList, e => e.ErrorText == "Buchungen in einem abgeschlossenen Jahr sind nicht erlaubt");
            // an account that is not in the chart of accounts
            spaet.Kontierung = "7777";
            Assert.Contains(spaet.ErrorInfoList, e => e.ErrorText == "Das eingegebene Konto ist im Kontenrahmen nicht enthalten");
        }

        [Fact]
        public void FinanceSettingsHaveDefaultsAndLimits()
        {
            FinanzMinister f = FinanzMinister.Finanz;
            // Defaults: no back-dating of invoices, 14 days to pay and 7 days before a reminder.
            Assert.Equal((0, 14, 7), (f.GetBackMonthsInvoice(_Anw), f.GetZahlungsfrist(_Anw), f.GetMahnfrist(_Anw)));
            // Default reminder fees rise by level: 0, 5 and 10 for levels 1, 2 and 3.
            Assert.Equal(new[] { 0m, 5m, 10m }, new[] { 1, 2, 3 }.Select(i => f.GetMahngebuehr(_Anw, i)));
            Assert.StartsWith("Es dürfte Ihrer Aufmerksamkeit entgangen sein", f.GetMahntext(_Anw, 1));
            // By default the year before last counts as closed.
            Assert.Equal(Heute.Year - 2, f.GetAbgeschlossenerJahrgang(_Anw));
            f.SetBackMonthsInvoice(_Anw, 3);
            // Once 3 months are set, setting 2 is refused with NotSupportedException.
            Assert.Throws<NotSupportedException>(() => f.SetBackMonthsInvoice(_Anw, 2));
            // A negative reminder fee is refused.
            Assert.Throws<InvalidOperationException>(() => f.SetMahngebuehr(_Anw, 3, -1m));
            f.SetAbgeschlossenerJahrgang(_Anw, 1990);
            // A year below the supported minimum is clamped to
            // ROBAbgeschlossenerJahrgang.MinJahrgang.
            Assert.Equal(ROBAbgeschlossenerJahrgang.MinJahrgang, f.GetAbgeschlossenerJahrgang(_Anw));
            Assert.Equal(new[] { "4000", "4700", "5000" }, f.GetKontenRahmen(_Anw).Select(k => k.Kontierung));

            // an invoice may be back-dated by the months set
            Serie serie = pSerieMitBehandlung(pPos(Anwender.GetPrivatePreisliste(_Anw.Oid), "KG", 40m), out _);
            EAHonorar hn = pHonorar(serie);
            hn.Datum = null;
            // With 3 months of back-dating allowed, a date 4 months back is out of range and
            // reported as an error.
            hn.Datum = Heute.AddMonths(-4);
            Assert.Contains(hn.ErrorInfoList, e => e.ErrorText == "Das Rechnungsdatum ist früher als die maximal erlaubte Rückdatierung.");
        }

        [Fact]
        public void YearFiguresAreExportedAsCsv()
        {
            Serie serie = pSerieMitBehandlung(pPos(Anwender.GetPrivatePreisliste(_Anw.Oid), "KG", 40m), out _);
            EAHonorar hn = pHonorar(serie);
            hn.Einnahme.BezahltdatumPlan = Heute;
            hn.Einnahme.BringToBook();
            pAusgabe("Therapieband", 15m, Heute);

            int jahr = Heute.Year;
            // The export is split on Environment.NewLine: the first row is the header and each
            // further row is a fee note.
            string[] hnCsv = FinanzMinister.Finanz.GetPatHN(_Anw, jahr).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Rechnungsdatum;RechnungNr;Gesamtbetrag;Betrag;Steuer;Steuer (in Prozent);Betrag (Brutto);Zahlungsart;Storniert;Positionen;Belegerteilung", hnCsv[0]);
            // Columns are separated by semicolons and amounts use a decimal comma; the row ends
            // with the position text and "Ja".
            Assert.EndsWith(";40,00;40,00;0,00;0,00;40,00;Bank;False;1 x KG-Einheit (40,00);Ja", hnCsv[1]);
            // A year without fee notes exports only a notice text.
            Assert.EndsWith("Keine Honorarnoten vorhanden!", FinanzMinister.Finanz.GetPatHN(_Anw, jahr - 1));
            // The income booked on account 4000 appears in the income list of the year, with the
            // payment method at the end.
            Assert.Contains(";4000;Honorarnote: HUBER Eva;Einnahme;40,00;0,00;0,00;40,00;Bank", _Anw.EinnahmeProvider.ToString(jahr));
            Assert.Contains("Therapieband", _Anw.AusgabeProvider.ToString(jahr, "\t"));

            Assert.Equal((jahr, jahr), (FinanzMinister.Finanz.GetErstesKassenJahr(_Anw), FinanzMinister.Finanz.GetLetztesKassenJahr(_Anw)));
            var matrix = new EADatenMatrix(_Anw);
            // Profit is income minus expenses: 40 − 15 = 25.
            Assert.Equal((40m, 15m, 25m), (matrix.EinnahmenYear(jahr), matrix.AusgabenYear(jahr), matrix.GewinnYear(jahr)));
            // KontoSummen is indexed from zero by month, so the current month is Month − 1; the 15
            // expense is on account 5000.
            Assert.Equal(15m, matrix.KontenlisteYear(jahr).KontoSummen("5000")[Heute.Month - 1]);
            // The profit table has one entry for each month of the year.
            Assert.Equal(12, matrix.GewinnTableYear(jahr).Count);
        }

        [Fact]
        public void TripsAreJournaledAndGetTheDailyAllowance()
        {
            FahrtProvider fahrten = _Anw.FahrtProvider;
            EAFahrt fahrt = fahrten.GetNewFahrt();
            fahrt.Route = "Wien - Baden";
            fahrt.Fahrzeug = "W-123AB";
            fahrt.Distanz = 60;
            fahrt.Fahrtzweck = "Fortbildung";
            // From 8:00 to 13:20 is 5 h 20 min, which counts as 6 started hours: 6 × 2.20 = 13.20.
            fahrt.Tagesgeld = new TagesgeldRechner(Heute.AddHours(8), Heute.AddHours(13).AddMinutes(20)).Tagesgeld;
            fahrten.Add(fahrt);
            _S.Save();
            // The allowance is still the worked value after the session is saved.
            Assert.Equal(13.2m, fahrt.Tagesgeld);
            // The total is mileage plus allowance: 60 km × 0.42 = 25.20, plus 13.20 gives 38.40.
            Assert.Equal(60 * 0.42m + 13.2m, fahrt.GesamtBetrag);
            Assert.Equal("Fahrt: New", pJournal().Last().Vorgang);
            // The test expects 0.42 as the last mileage rate found for this vehicle.
            Assert.Equal(0.42m, fahrten.KmGeldZuletzt("W-123AB"));
            Assert.Equal(60 * 0.42m + 13.2m, new EADatenMatrix(_Anw).FahrtenYear(Heute.Year));

            // allowance: more than 3 hours, 2.20 a started hour, at most 12 hours; 30 ATS before 2002
            Assert.Equal(0m, new TagesgeldRechner(Heute.AddHours(8), Heute.AddHours(11)).Tagesgeld);
            // 14 hours is capped at 12: 12 × 2.20 = 26.40.
            Assert.Equal(26.4m, new TagesgeldRechner(Heute, Heute.AddHours(14)).Tagesgeld);
            // Four hours in 2001 are paid at 30 ATS each, converted with 13.76: 120 / 13.76 ≈
            // 8.72.
            Assert.Equal(Math.Round(4 * 30m / 13.76m, 2), Math.Round(new TagesgeldRechner(new DateTime(2001, 5, 2, 8, 0, 0), new DateTime(2001, 5, 2, 12, 0, 0)).Tagesgeld, 2));
            // A span starting at DateTime.MinValue is reported as not a valid time span.
            Assert.False(new TagesgeldRechner(DateTime.MinValue, Heute).IsValidTimeSpan);
        }

        [Fact]
        public void JournalNumbersRunPerAnwenderAndEachUserFindsHisAnwender()
        {
            // a second therapist: her person is not the first of the data file, so the Oids differ
            pPatient("Vorab");
            // The second Anwender is created in the user minister's session, so it can be linked
            // to the current practice.
            var s = UserMinister.Session;
            Person person = NewPerson((CYRIVOSession)s, "Lang", "Maria");
            person.Save();
            Anwender zweiter = Factory.XPO.NewEO<Anwender>(s);
            zweiter.Person = person;
            zweiter.Praxis = PrimeMinister.CurrentPraxis;
            zweiter.ProfessionName = "Physiotherapie";
            zweiter.Save();
            // The patient created above took the first Oid, so the new person's Oid and the
            // Anwender's Oid differ, which shows the login goes by the Anwender and not by the
            // person.
            Assert.NotEqual(person.Oid, zweiter.Oid);
            // A new Anwender is not yet a user: the list of users grows only when an identity is
            // created.
            Assert.Single(UserMinister.ListOfAllUsers());
            UserMinister.CreateIdentity(person, zweiter, "lang", "Geheim2").AddRole("Owner");
            Assert.Equal(2, UserMinister.ListOfAllUsers().Count);

            pSerieMitBehandlung(pPos(Anwender.GetPrivatePreisliste(_Anw.Oid), "KG", 40m), out _);
            UserMinister.Login("lang", "Geheim2");
            Anwender lang = UserMinister.CurrentAnwender;
            // Logging in with the second identity makes its Anwender the current one.
            Assert.Equal(zweiter.Oid, lang.Oid);
            Assert.Equal("Physiotherapie", UserMinister.CurrentUserIdentity.ProfessionName);
            // only the administrator gives a user the finance role
            UserIdentity buchhaltung = UserMinister.CreateIdentity(person, zweiter, "buch", "Geheim3");
            // The logged-in user is now the second therapist, not the administrator, so adding the
            // finance role throws.
            Assert.Throws<UserMinisterException>(() => buchhaltung.AddRole("Accountancy"));
            var s2 = new CYRIVOSession();
            // The Anwender is reloaded into a new session, so the series below is created for it
            // independently of the user minister's session.
            lang = Factory.XPO.GetEOByKey<Anwender>(s2, lang.Oid);
            pSerieMitBehandlung(pPos(Anwender.GetPrivatePreisliste(lang.Oid), "ET", 50m), out _);
            // Each Anwender's journal numbering starts at 1: both got exactly one entry with
            // number 1.
            Assert.Equal(1, Assert.Single(pJournal(lang)).JournalNr);
            Assert.Equal(1, Assert.Single(pJournal(_Anw)).JournalNr);
            // The test expects exactly one entry in the second Anwender's KRLProvider after its
            // first series.
            Assert.Equal(1, lang.KRLProvider.Count);
        }

        [Fact]
        public void TasksOfTheOwnerRemindWhenDue()
        {
            // A patient is created first so that the patient's Oid cannot equal the task's, which
            // the lookup by object below relies on.
            pPatient("Vorab");
            Patient patient = pPatient();
            // Only tasks of the pin-board owner are watched; Dispose clears this owner again.
            PinBoard.Task.Owner = UserMinister.CurrentUserIdentity.Guid;
            Task task = Task.NewTask<TaskOnly>(patient);
            task.Owner = PinBoard.Task.Owner;
            task.Betreff = "Befund schicken";
            task.FaelligAm = Heute.AddDays(-1);
            // A due date in the past is reported as overdue in the error list.
            Assert.Contains(task.ErrorInfoList, e => e.ErrorText == "Die Aufgabe ist überfällig.");
            // a reminder comes at 8 on the due day
            task.FaelligAm = Heute.AddDays(1);
            task.Erinnern = true;
            // The reminder time is 8:00 on the due day: due tomorrow means tomorrow at 8:00.
            Assert.Equal(Heute.AddDays(1).AddHours(8), task.Datum);
            task.Save();
            Assert.StartsWith("HUBER Eva  (Erstellt von berger", task.LinkCaption);
            TaskList list = PinBoard.Task.TaskList;
            // found by the object it is pinned to (its Oid is not the task's)
            Assert.Same(task, list.GetTask(patient));

            // the program was closed over the reminder's time: the task list alerts it on its next check
            using (var c = new SQLiteConnection("Data Source=" + _DS.File("Therapie.mdb").FullPath))
            {
                c.Open();
                var cmd = new SQLiteCommand("UPDATE Task SET Datum = @d", c);
                cmd.Parameters.AddWithValue("@d", Heute.AddDays(-1).AddHours(8));
                cmd.ExecuteNonQuery();
            }
            // Reload makes the object in memory pick up the date written behind its back.
            task.Reload();
            var alarm = new System.Threading.ManualResetEventSlim();
            TaskAlertEventArgs args = null;
            list.TaskAlert += e => { args = e; alarm.Set(); };
            // The task list checks on its own schedule, so the test waits up to 25 seconds for the
            // alert.
            Assert.True(alarm.Wait(TimeSpan.FromSeconds(25)));
            Assert.Same(task, Assert.Single(args.Tasks));
        }

        /// <summary>
        /// Base64 of a PFX file with a certificate and its chain; the test writes it to the data
        /// folder and imports it with its password.
        /// </summary>
        const string Pfx = "MIIDigIBAzCCA1AGCSqGSIb3DQEHAaCCA0EEggM9MIIDOTCCAi8GCSqGSIb3DQEHBqCCAiAwggIcAgEAMIICFQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQIrMFb5QHiJKwCAggAgIIB6BFfQdti/4gFy4uV02qI1kGRRP+Je27j+TLozB4Yqq8Est93LSFclyLzwQmMQqt2ZiHPn+ybblwBmS7qAerTtX0tebdBcOnCljFOEF+EWCZb+0B3AkRQRg/l4DTtfcMD1Rj0KXJxsieL5olc9e5/b3iOl7i7ZUUixqZZN0tAtcK/oFg1rDpCLQ/1xeDFy83n4PhFNJv/5mcEfCAkGoXxoPXzp16obwOtmd/XMdA2wFNxinijyrV+U2FHSfhev7e4juSBW0xCNjMiPWcCVL2Wi5Q9TQsz8lM7aD1tbm1UYW8lli7w3U6aADEc7JbxRPmFVHRtetLBAola2DzHFQB6VFezjfcQvCGFbAzesjXfoTgAiVka0olzRWZNdheyrCO2MBBVI1hLGzyFkRDI2qtBLYGoLx0qqmxAGcXgoLmN7LQ6SVo58+5iJeC2dCT37aNP/wDbBJKOC5dyLav2e9nVh0LVLf3CJcjussMJK9SFJ11zJ8QXjfIIuT6yyBsVJBbEJqeR1c+gEpVdaeZETAn3wf9yfrCUs1YgdGzXRAGlEyU4x6E/IExSC/2fkr696LR5V4mJChON+jsESQ3IbBk1u3D8uEDugt1N372KrE0IgvbmAEJsi/tqyU1up1CpWxpHHVT91eKJQ4Y9MIIBAgYJKoZIhvcNAQcBoIH0BIHxMIHuMIHrBgsqhkiG9w0BDAoBAqCBtDCBsTAcBgoqhkiG9w0BDAEDMA4ECMi8CbdBPZVQAgIIAASBkEq3/LgwmSSQ8+uAYu2uTrOGQ4SIQ4/AktDi7eWfvenGzJGliM7hPSX9FVmwhuNKhmk17wzDDH2Hyk0L53x/8RzRmK9n9SQSpcxYVbDG0J6pjrFEe1UtquyFxpgkfWbFV0ABcyjSE9860d+imkbE0t4lY05FittZFzQF0O7faL4aRXvPsb5arlBfjrEFuHpkVTElMCMGCSqGSIb3DQEJFTEWBBQwqfv1lx2TPIkqYOxv9plAnIoa1DAxMCEwCQYFKw4DAhoFAAQURq/p2YI8z+rjT60+toZPZpQ8Q0oECEFmCypHGbtIAgIIAA==";

        [Fact]
        public void CertificatesAreStoredOncePerSerialNumber()
        {
            string pfx = System.IO.Path.Combine(_DS.FullPath, "praxis.pfx");
            // The file lies in the data folder, so Dispose deletes it with the rest.
            System.IO.File.WriteAllBytes(pfx, Convert.FromBase64String(Pfx));
            X509Certificate2Collection imported = Zertifikat.Import(pfx, "geheim");
            X509Certificate2 cert = imported[0];
            Zertifikat z = Factory.XPO.NewEO<Zertifikat>(_S);
            z.Anwender = _Anw;
            z.Certificate = cert;
            z.ZertifikatKette = imported;
            // Uniqueness is checked by serial number against stored certificates, so it holds
            // before the save and fails after it.
            Assert.True(Zertifikat.IsUnique(cert.GetSerialNumberString()));
            z.Save();
            Assert.False(Zertifikat.IsUnique(cert.GetSerialNumberString()));
            Assert.Equal("CN=Praxis Berger", z.ToString());

            string pem = Zertifikat.ExportBASE64(cert);
            Assert.StartsWith("-----BEGIN CERTIFICATE-----", pem);
            // The Base64 export in PEM form parses back to a certificate with the same thumbprint.
            Assert.Equal(cert.Thumbprint, Zertifikat.ParseBASE64(pem).Thumbprint);
            // The duplicate is built in a separate session from the re-parsed certificate; its
            // serial number is already stored, so validation reports it.
            Zertifikat doppelt = Factory.XPO.NewEO<Zertifikat>(new CYRIVOSession());
            doppelt.Certificate = Zertifikat.ParseBASE64(pem);
            doppelt.ZertifikatKette = imported;
            Assert.Contains(doppelt.ErrorInfoList, e => e.ErrorText == "Das Zertifikat ist bereits vorhanden");
        }

        [Fact]
        public void OriginalValuesOfNumbersAndDatesAreKept()
        {
            Person p = NewPerson(_S, "Huber", "Eva");
            p.Geburtsdatum = new DateTime(1980, 1, 1);
            p.Save();
            // Changes after the save keep the stored values available as original values.
            p.Geburtsdatum = new DateTime(1981, 2, 2);
            p.Geschlecht = (int)Sex.Maennlich;
            Assert.Equal(new DateTime(1980, 1, 1), p.GetOriginalValue<DateTime?>("Geburtsdatum"));
            // The original sex is the one NewPerson set, as the test expects Weiblich.
            Assert.Equal((int)Sex.Weiblich, p.GetOriginalValue<int?>("Geschlecht"));
            Assert.Equal("Huber", p.GetOriginalValue<string>("Nachname"));
            // two unsaved parents share the new Oid, yet the second one replaces the first
            Zuweiser zuweiser = pNeu<Zuweiser>(z => z.Arzt = Factory.XPO.NewEO<Arzt>(_S), _S);
            Arzt zweiter = Factory.XPO.NewEO<Arzt>(_S);
            zuweiser.Arzt = zweiter;
            Assert.Same(zweiter, zuweiser.Arzt);
        }
    }
}
