/*
 * Creates, books and reverses the financial documents of a practice, and reads the per-user
 * settings that go with them. Factory methods create invoices, reminders, other invoices and
 * expenses in the owner's XPO session. Commit, BringToBook and both Reverse methods follow the
 * same order: draw the next number from a generator, assign it, commit the session, accept the
 * generator, then write a fiscal journal entry through FiskalJournalWriter. Query methods list or
 * export a user's invoices and cache one chart of accounts per user. The ROB classes store dunning
 * and invoicing options, and TagesgeldRechner works out a per-diem allowance from a time span.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Linq;
using cyrivo.fso;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.repository;
using drametro.helper.rob;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public sealed class FinanzMinister
    {
        /// <summary>
        /// Charts of accounts keyed by Anwender Oid. Entries are only ever added, so a cached
        /// collection and its session live as long as the singleton.
        /// </summary>
        private readonly Dictionary<int, XPCollection<EAKonto>> _KontenRahmen = new Dictionary<int, XPCollection<EAKonto>>();

        /// <summary>
        /// Private, so the only instance is the one Nested creates.
        /// </summary>
        private FinanzMinister()
        {
        }

        /// <summary>
        /// Holds the single instance. It is created the first time Finanz reads Nested._Instance.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// The explicit static constructor, though empty, keeps the type from being marked
            /// beforefieldinit, so the field initializer runs only when Nested is first touched.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly FinanzMinister _Instance = new FinanzMinister();
        }

        /// <summary>
        /// Singleton mit globalem Zugriffspunkt
        /// </summary>
        public static FinanzMinister Finanz { get { return Nested._Instance; } }

        /// <summary>
        /// Creates the invoice in the series' own session and fills it from the series. Nothing
        /// here commits; that is Commit's job.
        /// </summary>
        public EAHonorar NewHonorar(Serie serie)
        {
            EAHonorar honorar = Factory.XPO.NewEO<EAHonorar>(serie.Session);
            honorar.SetFaktura(serie);
            return honorar;
        }

        /// <summary>
        /// The reminder lives in the invoice's session and is filled from that invoice, so both are
        /// committed together.
        /// </summary>
        public EAMahnung NewMahnung(EAHonorar honorar)
        {
            EAMahnung mahnung = Factory.XPO.NewEO<EAMahnung>(honorar.Session);
            mahnung.SetFaktura(honorar);
            return mahnung;
        }

        /// <summary>
        /// Overload for invoices that belong to a user rather than to a series.
        /// </summary>
        public EASonstHonorar NewHonorar(Anwender anwender)
        {
            EASonstHonorar honorar = Factory.XPO.NewEO<EASonstHonorar>(anwender.Session);
            honorar.SetFaktura(anwender);
            return honorar;
        }

        /// <summary>
        /// Only the owner is set; the caller fills in the rest before BringToBook or a commit.
        /// </summary>
        public EAAusgabe NewAusgabe(Anwender anwender)
        {
            EAAusgabe ausgabe = Factory.XPO.NewEO<EAAusgabe>(anwender.Session);
            ausgabe.Anwender = anwender;
            return ausgabe;
        }

        /// <summary>
        /// liefert rechnung mit 0-Leistungen oder null
        /// </summary>
        /// <param name="beh"></param>
        /// <returns></returns>
        public EATZRechnung GetSerieTZRechnung(Behandlung beh)
        {
            /* Rule of tragetExpression:
             * - falls heutige BE nicht gefunden, nehme erste leistung der beh
             * - falls in heutiger BE keine Leistung nicht fakturiert, nehme Leistung der heutigen Behandlung
             * - return null if none state is null
             */
            var beheute = beh.Serie.BehandlungProvider.GetBehandlungHeute();

            // Case order: if today's treatment has unbilled services with a positive sum, a new
            // partial invoice is built from them. Otherwise the first partial invoice already
            // linked to one of today's services is returned. Failing that, the first partial
            // invoice on the given treatment, else null.
            if (beheute != null)
            {
                // Holds the services of today's treatment that are not yet billed. Only its Betrag
                // is checked before it is passed on.
                var leistungNich = beheute.LeistungProvider.NichtFakturierteLeistungen;
                if (leistungNich.Betrag > 0)
                    return pCreateNewEATZRechnung(leistungNich);
                else foreach (Leistung checkLstg in beheute.LeistungProvider)
                        if (checkLstg.EARechnung is EATZRechnung)
                            return checkLstg.EARechnung as EATZRechnung;
                // Falls back to the passed treatment, which can be a different one from today's.
                return pGetFirstTZROrNull(beh);
            }
            // Also reached when the series has no treatment for today.
            return pGetFirstTZROrNull(beh);
        }

        /// <summary>
        /// Scans the services in provider order and returns the invoice of the first one attached
        /// to a partial invoice.
        /// </summary>
        private EATZRechnung pGetFirstTZROrNull(Behandlung beh)
        {
            foreach (Leistung checkLstg in beh.LeistungProvider)
                if (checkLstg.EARechnung is EATZRechnung)
                    return checkLstg.EARechnung as EATZRechnung;
            return null;
        }

        /// <summary>
        /// Takes the session from the first entry, so the list must not be empty. SetFaktura builds
        /// the invoice from the listed services.
        /// </summary>
        private EATZRechnung pCreateNewEATZRechnung(SortedLeistung ll)
        {
            EATZRechnung rechnung = Factory.XPO.NewEO<EATZRechnung>(ll[0].Session);
            rechnung.SetFaktura(ll);
            return rechnung;
        }

        /// <summary>
        /// liefert eine TZRechnungen Liste
        /// </summary>
        /// <param name="serie"></param>
        /// <returns></returns>
        public TZRechnungen TZRechnungen(Serie serie)
        {
            // Several services can share one partial invoice, so each invoice is added once,
            // wrapped in a TZRInfo, in the order it is first met.
            TZRechnungen tzRechnungen = new TZRechnungen();
            foreach (Behandlung ee in serie.BehandlungProvider)
            {
                foreach (Leistung l in ee.LeistungProvider)
                {
                    EATZRechnung tzR = l.EARechnung as EATZRechnung;
                    if (tzR != null && !tzRechnungen.Contains(tzR))
                    {
                        TZRInfo tzrInfo = new TZRInfo(tzR);
                        tzRechnungen.Add(tzrInfo);
                    }
                }
            }
            return tzRechnungen;
        }

        /// <summary>
        /// bezahlt rechnung.IsValid ist vorher zu prüfen
        /// </summary>
        /// <param name="rechnung"></param>
        public void Commit(EARechnung rechnung)
        {
            // Guard for the precondition in the summary. It throws with an empty message.
            if (!rechnung.IsValid)
                throw new Exception("");
            // The cast needs the document to live in a CYRIVOSession; any other session type
            // throws InvalidCastException here.
            CYRIVOSession session = (CYRIVOSession)rechnung.Session;

            try
            {
                // The series is read before the commit and used only for the change message at the
                // end.
                Serie serie = rechnung.Serie;
                // Attached only for the duration of this call; the finally block detaches it
                // again, even on failure.
                session.FailedCommitTransaction += pSessionFailedCommitTransaction;
                using (EARechnNrGenerator rechSeq = new EARechnNrGenerator(session.DataLayer, rechnung))
                {
                    // The number is set before CommitChanges so that it is stored in the same
                    // commit as the rest of the invoice.
                    rechnung.RechnungNr = rechSeq.GetNextId();
                    // If this throws, Accept below is skipped and the generator is disposed
                    // without being accepted.
                    session.CommitChanges();
                    //commited, generator darf kein Mal so markiert werden, dass seine Nummer nicht verwendet wird
                    rechSeq.Accept();

                    // The journal entry is written only after the data is committed and the number
                    // accepted.
                    using (FiskalJournalWriter wr = new FiskalJournalWriter(new FakturaJournal(rechnung)))
                    {
                        wr.Accept();
                    }

                    // Exact runtime type comparison: any other type, including one derived from
                    // these two, sends no message.
                    if (rechnung.GetType().Equals(typeof(EAHonorar)))
                        pSendRechnungChangedMsg(serie, SerieChangedType.Faktura);
                    else if (rechnung.GetType().Equals(typeof(EAMahnung)))
                        pSendRechnungChangedMsg(serie, SerieChangedType.Mahnung);
                }
            }
            finally
            {
                session.FailedCommitTransaction -= pSessionFailedCommitTransaction;
            }
        }

        private void pSessionFailedCommitTransaction(object sender, SessionOperationFailEventArgs e)
        {
        }

        /// <summary>
        /// Broadcasts the change to the application with the series' patient and the kind of
        /// change.
        /// </summary>
        private void pSendRechnungChangedMsg(Serie serie, SerieChangedType serieChangedType)
        {
            AppMsgDirektor.App.DistributeThisMsg(new AppMsgSerieChanged(serie.Patient, serie, serieChangedType));
        }

        internal void BringToBook(IEABuchung buchung)
        {
            // Already booked entries return at once, so no second number is drawn.
            if (buchung.Gebucht)
                return;
            // The session is taken from the booking's user, not from the booking itself.
            CYRIVOSession session = (CYRIVOSession)buchung.Anwender.Session;
            try
            {
                session.FailedCommitTransaction += pSessionFailedCommitTransaction;
                // Booking numbers come from a sequence scoped by the user's Oid.
                using (EABuchungNrGenerator buchSeq = new EABuchungNrGenerator(session.DataLayer, buchung.Anwender.Oid))
                {
                    buchung.BuchungNr = buchSeq.GetNextId();
                    // Number and booking time are set together before the single commit. GebuchtAm
                    // is local time.
                    buchung.GebuchtAm = DateTime.Now;
                    session.CommitChanges();
                    buchSeq.Accept();

                    using (FiskalJournalWriter wr = new FiskalJournalWriter(new BuchungJournal(buchung)))
                    {
                        wr.Accept();
                    }
                }
            }
            finally
            {
                session.FailedCommitTransaction -= pSessionFailedCommitTransaction;
            }
        }

        public void Reverse(EARechnung rechnung)
        {
            // A reversal document cannot itself be reversed.
            if (rechnung.IsStorno)
                throw new Exception("Storno einer Stornierung ist unmöglich!");
            CYRIVOSession session = (CYRIVOSession)rechnung.Session;
            try
            {
                Serie serie = rechnung.Serie;
                session.FailedCommitTransaction += pSessionFailedCommitTransaction;
                // The third argument true makes the generator issue a number for a reversal.
                using (EARechnNrGenerator rechSeq = new EARechnNrGenerator(session.DataLayer, rechnung, true))
                {
                    // ReverseIt gets the new number and builds the reversal on the invoice's
                    // income before the commit.
                    rechnung.Einnahme.ReverseIt(rechSeq.GetNextId());
                    session.CommitChanges();
                    rechSeq.Accept();

                    using (FiskalJournalWriter wr = new FiskalJournalWriter(new FakturaJournal(rechnung)))
                    {
                        wr.Accept();
                    }

                    // After the first commit, the reversal's income gets today as its planned
                    // payment date and is then booked. This is a separate step from the commit
                    // above.
                    if (rechnung.Storno != null)
                    {
                        rechnung.Storno.Einnahme.BezahltdatumPlan = DateTime.Today;
                        rechnung.Storno.Einnahme.BringToBook();
                    }
                    // As in Commit, the message kind depends on the exact type: Storno for
                    // invoices, StornoMahnung for reminders.
                    if (rechnung.GetType().Equals(typeof(EAHonorar)))
                        pSendRechnungChangedMsg(serie, SerieChangedType.Storno);
                    else if (rechnung.GetType().Equals(typeof(EAMahnung)))
                        pSendRechnungChangedMsg(serie, SerieChangedType.StornoMahnung);
                }
            }
            finally
            {
                session.FailedCommitTransaction -= pSessionFailedCommitTransaction;
            }
        }

        public void Reverse(EAAusgabe ausgabe)
        {
            // Only expenses that are already booked can be reversed.
            if (!ausgabe.Gebucht)
                throw new Exception("Storno einer nicht gebuchten Ausgabe ist unmöglich!");
            CYRIVOSession session = (CYRIVOSession)ausgabe.Session;
            try
            {
                session.FailedCommitTransaction += pSessionFailedCommitTransaction;
                // Expense reversals draw their number from the same invoice number generator, in
                // its reversal mode.
                using (EARechnNrGenerator rechSeq = new EARechnNrGenerator(session.DataLayer, ausgabe, true))
                {
                    ausgabe.ReverseIt(rechSeq.GetNextId());
                    session.CommitChanges();
                    rechSeq.Accept();

                    // Expense reversals are journaled as bookings, not as invoices.
                    using (FiskalJournalWriter wr = new FiskalJournalWriter(new BuchungJournal(ausgabe)))
                    {
                        wr.Accept();
                    }
                }
            }
            finally
            {
                session.FailedCommitTransaction -= pSessionFailedCommitTransaction;
            }
        }

        /// <summary>
        /// All invoices of the user that are not reversed; GetPatHNStorno below returns the
        /// reversed ones.
        /// </summary>
        public XPCollection<EARechnung> GetPatHN(Anwender anwender)
        {
            Session session = anwender.Session;
            BinaryOperator anwenderCrit = new BinaryOperator("Anwender", anwender.Oid, BinaryOperatorType.Equal);
            BinaryOperator stornCrit = new BinaryOperator("Storniert", false, BinaryOperatorType.Equal);

            return Factory.XPO.GetEOCollByOperator<EARechnung>(session, new GroupOperator(GroupOperatorType.And, anwenderCrit, stornCrit));
        }

        public XPCollection<EARechnung> GetPatHNStorno(Anwender anwender)
        {
            Session session = anwender.Session;
            BinaryOperator anwenderCrit = new BinaryOperator("Anwender", anwender.Oid, BinaryOperatorType.Equal);
            BinaryOperator stornCrit = new BinaryOperator("Storniert", true, BinaryOperatorType.Equal);

            return Factory.XPO.GetEOCollByOperator<EARechnung>(session, new GroupOperator(GroupOperatorType.And, anwenderCrit, stornCrit));
        }

        public string GetPatHN(Anwender anwender, int year, string separation = ";")
        {
            // Covers the whole year up to the last full second. For year Y the range is Y-01-01
            // 00:00:00 to Y-12-31 23:59:59, so a Datum with a fraction after 23:59:59 falls
            // outside.
            return GetPatHN(anwender, new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59), separation);
        }

        public string GetPatHN(Anwender anwender, DateTime startDatum, DateTime endDatum, string separation = ";")
        {
            // Swapped bounds are swapped back, so the two dates can be given in either order.
            if (startDatum > endDatum)
                Numeric.Switch(ref startDatum, ref endDatum);
            BinaryOperator anwenderCrit = new BinaryOperator("Anwender", anwender.Oid, BinaryOperatorType.Equal);
            BinaryOperator startCrit = new BinaryOperator("Datum", startDatum, BinaryOperatorType.GreaterOrEqual);
            BinaryOperator endCrit = new BinaryOperator("Datum", endDatum, BinaryOperatorType.LessOrEqual);

            // In the Anwender's session: a plain session cannot hold business objects (their
            // providers need a CYRIVOSession).
            XPCollection<EARechnung> eCol = new XPCollection<EARechnung>(anwender.Session,
                new GroupOperator(GroupOperatorType.And, anwenderCrit, startCrit, endCrit));
            // Rows come out oldest first.
            eCol.Sorting = new SortingCollection(new SortProperty("Datum", DevExpress.Xpo.DB.SortingDirection.Ascending));
            JoinList<string> result = new JoinList<string>();
            // The header is written with ';' and then switched to the chosen separator.
            result.Add("Rechnungsdatum;RechnungNr;Gesamtbetrag;Betrag;Steuer;Steuer (in Prozent);Betrag (Brutto);Zahlungsart;Storniert;Positionen;Belegerteilung".Replace(";", separation));
            // Datum, GesamtBetrag, Betrag, Buchungskreis and Belegerteilung are read with .Value,
            // so a row with a null in any of them throws InvalidOperationException.
            for (int i = 0; i < eCol.Count; ++i)
            {
                var o = eCol[i];
                JoinList<string> hrow = new JoinList<string>();

                hrow.Add(o.Datum.Value.ToShortDateString());
                // The separator is replaced by a space in free-text fields so that a value cannot
                // split into extra columns.
                hrow.Add(cyrivo.helper.String.IfNull(o.FormatedRechnNr).Replace(separation, " "));
                hrow.Add(Numeric.FormatDecimalAT(o.GesamtBetrag.Value, 2, MidpointRounding.AwayFromZero));
                string tmp;
                // The amount is kept in tmp and written again as the gross amount, because tax is
                // always output as 0,00.
                hrow.Add(tmp = Numeric.FormatDecimalAT(o.Betrag.Value, 2, MidpointRounding.AwayFromZero));
                hrow.Add("0,00");
                hrow.Add("0,00");
                hrow.Add(tmp);

                // Buchungskreis and Belegerteilung are stored as numbers and written as the names
                // of the Zahlart and Belegart enums.
                hrow.Add(((Zahlart)o.Buchungskreis.Value).ToString());
                hrow.Add(o.Storniert ? "True" : "False");
                hrow.Add(o.Faktura.ToString().Replace(separation, " "));
                hrow.Add(((Belegart)o.Belegerteilung.Value).ToString());
                result.Add(hrow.Join(separation));
            }
            // With no invoices the output is the header plus this one line.
            if (eCol.Count == 0)
                result.Add("Keine Honorarnoten vorhanden!");

            return result.Join(Environment.NewLine);
        }

        public int GetErstesKassenJahr(Anwender anwender)
        {
            // Earliest year found among income, expenses and trips.
            return Math.Min(Math.Min(anwender.EinnahmeProvider.MinYear,
                anwender.AusgabeProvider.MinYear), anwender.FahrtProvider.MinYear);
        }

        public int GetLetztesKassenJahr(Anwender anwender)
        {
            // Latest year of income, expenses and trips, but never earlier than the current year.
            // Example: max years 2019, 2021 and 2020 in a current year of 2023 give 2023.
            return Math.Max(Math.Max(Math.Max(anwender.EinnahmeProvider.MaxYear,
                anwender.AusgabeProvider.MaxYear), anwender.FahrtProvider.MaxYear), DateTime.Today.Year);
        }

        public decimal GetEinnahmeSumme(Anwender anwender)
        {
            try
            {
                // Only booked income counts, that is rows where GebuchtAm is set. Any exception
                // returns 0.
                string sqlStr = string.Format("SELECT Sum(Betrag) AS EinnahmeSumme FROM EAEinnahme WHERE ((Not GebuchtAm Is Null) AND (FK_Anwender={0}))",
                   anwender.Oid);
                object o = anwender.Session.ExecuteScalar(sqlStr);
                // If the sum comes back empty, the result is 0 either way: Convert.ToDecimal(null)
                // returns 0, and DBNull throws into the catch.
                return Convert.ToDecimal(o);
            }
            catch (Exception)
            {
                return 0.00m;
            }
        }

        public XPCollection<EAKonto> GetKontenRahmen(Anwender anwender)
        {
            XPCollection<EAKonto> kontenRahmen;
            // Charts are cached per Anwender Oid in their own new CYRIVOSession, so later calls
            // return the same collection and its session.
            _KontenRahmen.TryGetValue(anwender.Oid, out kontenRahmen);
            if (kontenRahmen == null)
            {
                // Filters on the column FK_Anwender, sorted by account code.
                kontenRahmen = Factory.XPO.GetEOCollByOperator<EAKonto>(new CYRIVOSession(), new BinaryOperator("FK_Anwender", anwender.Oid, BinaryOperatorType.Equal));
                kontenRahmen.Sorting.Add(new SortProperty("Kontierung", DevExpress.Xpo.DB.SortingDirection.Ascending));
                _KontenRahmen.Add(anwender.Oid, kontenRahmen);
                // Only on the first load for a user: if the user has no accounts, three default
                // accounts (4000, 4700, 5000) are created in the cached collection's session and
                // added to it.
                if (kontenRahmen.Count == 0)
                {
                    var k = Factory.XPO.NewEO<EAKonto>(kontenRahmen.Session);
                    k.Anwender = anwender;
                    k.Kontierung = "4000";
                    k.Bezeichnung = "Erlöse 0%";
                    kontenRahmen.Add(k);
                    k = Factory.XPO.NewEO<EAKonto>(kontenRahmen.Session);
                    k.Anwender = anwender;
                    k.Kontierung = "4700";
                    k.Bezeichnung = "Sonstige Erträge nicht steuerbar";
                    kontenRahmen.Add(k);
                    k = Factory.XPO.NewEO<EAKonto>(kontenRahmen.Session);
                    k.Anwender = anwender;
                    k.Kontierung = "5000";
                    k.Bezeichnung = "Einkauf 0% ";
                    kontenRahmen.Add(k);
                    k.Save();
                }
            }
            return kontenRahmen;
        }

        public int GetBackMonthsInvoice(Anwender anwender)
        {
            // Each option getter and setter creates a new option object, passes it to
            // OptionBagMinister.PlugIn and works on the result cast back to that type. Here the
            // default is 0.
            return ((ROBRechnBackMonth)anwender.Repository.OptionBagMinister.PlugIn(new ROBRechnBackMonth())).GetValue(0);
        }

        public void SetBackMonthsInvoice(Anwender anwender, int months)
        {
            ((ROBRechnBackMonth)anwender.Repository.OptionBagMinister.PlugIn(new ROBRechnBackMonth())).SetValue(months);
        }

        public int GetAbgeschlossenerJahrgang(Anwender anwender)
        {
            // The user is passed in because setting this value writes a journal entry for that
            // user.
            return ((ROBAbgeschlossenerJahrgang)anwender.Repository.OptionBagMinister.PlugIn(new
                ROBAbgeschlossenerJahrgang(anwender))).GetValue();
        }

        public void SetAbgeschlossenerJahrgang(Anwender anwender, int year)
        {
            ((ROBAbgeschlossenerJahrgang)anwender.Repository.OptionBagMinister.PlugIn(new
                ROBAbgeschlossenerJahrgang(anwender))).SetValue(year);
        }

        public int GetZahlungsfrist(Anwender anwender)
        {
            // Defaults to 14 when nothing is stored.
            return ((ROBZahlungsfrist)anwender.Repository.OptionBagMinister.PlugIn(new ROBZahlungsfrist())).GetValue();
        }

        public void SetZahlungsfrist(Anwender anwender, int fristTage)
        {
            ((ROBZahlungsfrist)anwender.Repository.OptionBagMinister.PlugIn(new ROBZahlungsfrist())).SetValue(fristTage);
        }

        public int GetMahnfrist(Anwender anwender)
        {
            // Defaults to 7 when nothing is stored.
            return ((ROBMahnfrist)anwender.Repository.OptionBagMinister.PlugIn(new ROBMahnfrist())).GetValue();
        }

        public void SetMahnfrist(Anwender anwender, int fristTage)
        {
            ((ROBMahnfrist)anwender.Repository.OptionBagMinister.PlugIn(new ROBMahnfrist())).SetValue(fristTage);
        }

        public decimal GetMahngebuehr(Anwender anwender, int mahnstufe)
        {
            // Levels 1 to 3 only; any other level throws NotSupportedException.
            return ((ROBMahngebuehren)anwender.Repository.OptionBagMinister.PlugIn(new ROBMahngebuehren())).GetValue(mahnstufe);
        }

        public void SetMahngebuehr(Anwender anwender, int mahnstufe, decimal? gebuehr = null)
        {
            ((ROBMahngebuehren)anwender.Repository.OptionBagMinister.PlugIn(new ROBMahngebuehren())).SetValue(mahnstufe, gebuehr);
        }

        public string GetMahntext(Anwender anwender, int mahnstufe)
        {
            // Falls back to the built-in text for the level when nothing is stored.
            return ((ROBMahntext)anwender.Repository.OptionBagMinister.PlugIn(new ROBMahntext())).GetValue(mahnstufe);
        }

        public void SetMahntext(Anwender anwender, int mahnstufe, string mahntext = null)
        {
            ((ROBMahntext)anwender.Repository.OptionBagMinister.PlugIn(new ROBMahntext())).SetValue(mahnstufe, mahntext);
        }
    }

    /// <summary>
    /// Number of months, stored under RechnBackMonth.
    /// </summary>
    class ROBRechnBackMonth : ROBIntegerValue
    {
        protected override string ConfigSetting
        {
            get { return "RechnBackMonth"; }
        }

        /// <summary>
        /// Zero or a negative value removes the setting. An unchanged value writes nothing.
        /// Otherwise only 1, 3, 6 or 12 are accepted; for example 2 throws NotSupportedException.
        /// </summary>
        public override void SetValue(int value)
        {
            if (value <= 0)
            {
                DeleteSetting();
                return;
            }
            if (GetValue() == value)
                return;

            if (!Numeric.Among(value, 1, 3, 6, 12))
                throw new NotSupportedException();

            SetSetting(value.ToString());
        }
    }

    public class ROBAbgeschlossenerJahrgang : ROBIntegerValue
    {
        /// <summary>
        /// Public and static, so the lower bound is shared by all instances and can be changed from
        /// outside.
        /// </summary>
        public static int MinJahrgang = 2000;

        protected override string ConfigSetting
        {
            get { return "AbgeschlJg"; }
        }

        internal ROBAbgeschlossenerJahrgang(Anwender anwender)
        {
            Anwender = anwender;
        }

        public Anwender Anwender { get; private set; }

        /// <summary>
        /// Drops the user reference before the base class disposes.
        /// </summary>
        public override void Dispose(bool disposing)
        {
            Anwender = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A default of 0 means "two years before the current year". Any other default is passed
        /// through Numeric.Capture with bounds MinJahrgang and last year.
        /// </summary>
        public override int GetValue(int defaultValue = 0)
        {
            if (defaultValue == 0)
                defaultValue = DateTime.Today.Year - 2;
            else
                Numeric.Capture(ref defaultValue, MinJahrgang, DateTime.Today.Year - 1);
            return base.GetValue(defaultValue);
        }

        /// <summary>
        /// The value is first passed through Numeric.Capture with the same bounds. The journal
        /// entry is prepared first, the setting is stored inside the writer's scope, and Accept
        /// follows; if storing throws, Accept is not reached.
        /// </summary>
        public override void SetValue(int value)
        {
            Numeric.Capture(ref value, MinJahrgang, DateTime.Today.Year - 1);
            if (value != GetValue())
            {
                SystemJournal jour = new SystemJournal(Anwender);
                jour.Beleg = "AbgeschlossenesJahr = " + value;
                jour.Vorgang = "Jahresabschluss";

                using (FiskalJournalWriter wr = new FiskalJournalWriter(jour))
                {
                    base.SetValue(value);
                    wr.Accept();
                }
            }
        }
    }

    /// <summary>
    /// Fees are stored as three integers in hundredths, one for each dunning level.
    /// </summary>
    class ROBMahngebuehren : ROBIntArray
    {
        protected override string ConfigSection
        {
            get { return "Options"; }
        }

        protected override string ConfigSetting
        {
            get { return "Mahngebuehren"; }
        }

        /// <summary>
        /// A stored array of any length other than 3 counts as not set, and the level's default is
        /// returned. Otherwise hundredths are converted back, for example a stored 250 gives 2.50.
        /// </summary>
        public decimal GetValue(int mahnstufe, decimal? defaultvalue = null)
        {
            pCheckInputValues(mahnstufe, ref defaultvalue);
            int[] gg = IntArray;
            if (gg.Length != 3)
                return defaultvalue.Value;
            int res = gg[mahnstufe - 1];
            return decimal.Divide(res, 100);
        }

        /// <summary>
        /// A null value means the level's default fee. The level is checked first.
        /// </summary>
        public void SetValue(int mahnstufe, decimal? value = null)
        {
            pCheckInputValues(mahnstufe, ref value);

            int[] gg = IntArray;
            // If nothing valid is stored yet, a new array is started. The other two levels are
            // then stored with their defaults.
            if (gg.Length != 3)
                gg = new[] { Convert.ToInt32(GetValue(1) * 100), Convert.ToInt32(GetValue(2) * 100), Convert.ToInt32(GetValue(3) * 100) };
            // Convert.ToInt32 rounds half to even, so 2.505 becomes 250.5 and is stored as 250.
            int res = Convert.ToInt32(value.Value * 100);
            gg[mahnstufe - 1] = res;
            IntArray = gg;
        }

        /// <summary>
        /// Checks the level and fills in a null value with the default: 0 for level 1, 5 for level
        /// 2, 10 for level 3. Negative fees throw InvalidOperationException.
        /// </summary>
        private void pCheckInputValues(int mahnstufe, ref decimal? value)
        {
            int erstMahnGebuehr = 5;
            int zweitMahnGebuehr = 10;

            if (!Numeric.Among(mahnstufe, 1, 2, 3))
                throw new NotSupportedException();
            if (!value.HasValue)
            {
                if (mahnstufe == 1)
                    value = 0;
                else if (mahnstufe == 2)
                    value = erstMahnGebuehr;
                else if (mahnstufe == 3)
                    value = zweitMahnGebuehr;
            }
            if (value < 0)
                throw new InvalidOperationException("Negative Gebühr!");
        }
    }

    public class ROBMahntext : ROBStringArray
    {
        protected override string ConfigSection
        {
            get { return "Options"; }
        }

        protected override string ConfigSetting
        {
            get { return "Mahntexte"; }
        }

        /// <summary>
        /// Built-in text for levels 1 to 3; any other level throws NotSupportedException.
        /// </summary>
        public static string GetDefaultMahntext(int mahnstufe)
        {
            if (mahnstufe == 1)
                return "Es dürfte Ihrer Aufmerksamkeit entgangen sein, dass die betreffende Honorarnote noch unbeglichen ist. Bitte überweisen Sie den ausstehenden Betrag umgehend auf das genannte Konto.";
            else if (mahnstufe == 2)
                return "Da trotz Zahlungserinnerung die betreffende Honorarnote nachwievor unbeglichen ist, fordere ich Sie dringend auf, den ausstehenden Betrag samt Mahngebühren auf mein Konto zu überweisen.";
            else if (mahnstufe == 3)
                return "Da trotz wiederholter Aufforderungen die betreffende Honorarnote nicht beglichen wurde, fordere ich Sie hiermit zum letzten Male auf, den ausstehenden Betrag samt Mahnkosten auf mein Konto einzuzahlen. Sollte die Zahlung nicht fristgerecht oder nicht vollständig einlangen, werde ich rechtliche Schritte ergreifen und die Forderung einem Inkassobüro übergeben. Die daraus entstehenden Kosten gehen zu Ihren Lasten.";
            else
                throw new NotSupportedException("Mahnstufe=" + mahnstufe);
        }

        /// <summary>
        /// As with the fees, only a stored array of exactly three entries is used.
        /// </summary>
        public string GetValue(int mahnstufe)
        {
            pCheckInputValues(mahnstufe);
            var ss = StringArray;
            if (ss.Length != 3)
                return GetDefaultMahntext(mahnstufe);
            return ss[mahnstufe - 1];
        }

        public void SetValue(int mahnstufe, string value = null)
        {
            pCheckInputValues(mahnstufe);
            // Null stands for the built-in text of that level.
            if (value == null)
                value = GetDefaultMahntext(mahnstufe);

            var ss = StringArray;
            // Setting the default text while nothing is stored writes nothing. Any other value
            // starts a new array, and the other levels in it hold their default texts.
            if (ss.Length != 3)
            {
                if (GetDefaultMahntext(mahnstufe).Equals(value))
                    return;
                ss = new[] { GetDefaultMahntext(1), GetDefaultMahntext(2), GetDefaultMahntext(3) };
            }

            ss[mahnstufe - 1] = value;
            StringArray = ss;
        }

        private void pCheckInputValues(int mahnstufe)
        {
            if (!Numeric.Among(mahnstufe, 1, 2, 3))
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Payment term in days, read with a default of 14.
    /// </summary>
    class ROBZahlungsfrist : ROBIntegerValue
    {
        protected override string ConfigSetting
        {
            get { return "Zahlungsfrist"; }
        }

        public override int GetValue(int defaultValue = 14)
        {
            return base.GetValue(defaultValue);
        }
    }

    /// <summary>
    /// Dunning term in days, read with a default of 7.
    /// </summary>
    class ROBMahnfrist : ROBIntegerValue
    {
        protected override string ConfigSetting
        {
            get { return "Mahnfrist"; }
        }

        public override int GetValue(int defaultValue = 7)
        {
            return base.GetValue(defaultValue);
        }
    }

    /// <summary>
    /// Works out a daily allowance from a start and an end time.
    /// </summary>
    public class TagesgeldRechner
    {
        public TagesgeldRechner(DateTime beginn, DateTime ende)
        {
            Beginn = beginn;
            Ende = ende;
        }

        public DateTime Beginn { get; private set; }

        public DateTime Ende { get; private set; }

        public bool IsValidTimeSpan
        {
            get
            {
                // Two unset times (MinValue) count as valid. That span is zero, so Tagesgeld then
                // returns 0.
                if (Beginn == DateTime.MinValue && Ende == DateTime.MinValue)
                    return true;
                // Only one time set is invalid.
                if (Beginn == DateTime.MinValue || Ende == DateTime.MinValue)
                    return false;
                TimeSpan duration = Ende - Beginn;
                // The span must be longer than three hours; exactly 3:00 or an end before the
                // start gives false.
                return duration.TotalHours > 3;
            }
        }

        public decimal Tagesgeld
        {
            get
            {
                if (!IsValidTimeSpan)
                    return 0m;
                TimeSpan duration = Ende - Beginn;
                // Whole hours, rounded up. Example: 5 h 10 min gives Days 0 and Hours 5, so 5.
                // TotalHours 5.17 is greater than that, so 6, and 6 × 2.20 = 13.20.
                int hours = duration.Days * 24 + duration.Hours;
                if (duration.TotalHours > hours)
                    ++hours;
                //Ab 12h normaler Pauschalsatz
                if (hours > 12)
                    hours = 12;
                // The hourly rate depends on the start time only.
                return TagesgeldPauschale(Beginn) * hours;
            }
        }

        public static decimal TagesgeldPauschale(DateTime datum)
        {
            // From the cutoff in the code on the rate is 2.20 per hour. Before it, the rate is 30
            // / 13.760 per hour, about 2.1802.
            if (datum >= new DateTime(2002, 1, 1))
                return 2.20m;
            else
                return decimal.Divide(30.000m, 13.760m); // Umrechnung von 30 Schilling in Euro
        }
    }
}
