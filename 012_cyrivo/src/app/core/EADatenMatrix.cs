using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using cyrivo.fso.hsy;
using cyrivo.helper.list;
using cyrivo.repository;

namespace cyrivo.app.core
{
    /// <summary>
    /// Ermittelt anhand der EA-Daten eine Jahres tabelle mit den Werten für Einnahme, VP-Einnahme, Sonstige Einnahme, Ausgabe, Fahrt-HB, Fahrt-Sonstige und die Km
    /// </summary>
    public sealed class EADatenMatrix: IDisposable
    {
        internal decimal[] Einnahmen;
        internal decimal[] VPEinnahmen;
        internal decimal[] SonstEinnahmen;
        internal decimal[] Ausgaben;
        internal decimal[] HBFahrten;
        internal decimal[] SonstFahrten;
        internal int[] KmFahrten;

        private List<string> _Konten;

        private List<GewinnDataRow> _GewinnTable;
        private List<EinnahmeDataRow> _EinnahmenTable;
        private List<ExpandoObject> _AusgabenTable;
        private List<FahrtDataRow> _FahrtenTable;

        public EADatenMatrix(Anwender anwender)
        {
            Anwender = anwender;
            pLoadDatenMatrix();
        }

        public Anwender Anwender { get; private set; }

        //Implement IDisposable.
        public void Dispose()
        {
            // After Dispose, Kontenliste and Anwender are null, so Refresh, Konten and the
            // per-year methods can no longer be used.
            Anwender = null;
            Kontenliste = null;
            _Konten = null;
        }

        private void pLoadDatenMatrix()
        {
            this.MinYear = FinanzMinister.Finanz.GetErstesKassenJahr(Anwender);
            this.MaxYear = FinanzMinister.Finanz.GetLetztesKassenJahr(Anwender);

            //Initialisierung der internen Datenstruktur --> Kontnummern auf der Kasse können sich ändern, daher benötigt man mehr als ein Jahr unterstützung
            //Die Indizes 0..11 belegen das Jahr 0 (=MinYear), die Indizes 12..23 belgen das Jahr MinYear+1 usw.
            this.Einnahmen = new decimal[(this.MaxYear - this.MinYear + 1) * 12];
            this.VPEinnahmen = new decimal[(this.MaxYear - this.MinYear + 1) * 12];
            this.SonstEinnahmen = new decimal[(this.MaxYear - this.MinYear + 1) * 12];
            this.Ausgaben = new decimal[(this.MaxYear - this.MinYear + 1) * 12];
            this.HBFahrten = new decimal[(this.MaxYear - this.MinYear + 1) * 12];
            this.SonstFahrten = new decimal[(this.MaxYear - this.MinYear + 1) * 12];
            this.KmFahrten = new int[(this.MaxYear - this.MinYear + 1) * 12];

            // Kontenliste holds one entry per year in ascending order, so Kontenliste[year -
            // MinYear] is that year's list. pLoadDatenMatrix and pLoadAusgabeTable both index it
            // this way.
            this.Kontenliste = new List<JahresKontenliste>(this.MaxYear - this.MinYear + 1);
            for (int i = 0; i < this.MaxYear - this.MinYear + 1; i++)
            {
                this.Kontenliste.Add(new JahresKontenliste(this.MinYear + i));
            }

            //Einnahmen
            foreach (EAEinnahme item in Anwender.EinnahmeProvider)
            {
                // Only items that are booked, not cancelled and not deleted are counted. BezahltAm
                // and Betrag must have values here, or .Value throws InvalidOperationException.
                if (!item.IsDeleted && item.Gebucht && !item.Storniert)
                {
                    if(item.IsSonstHN)
                    {
                        // Each booked income lands in exactly one of three arrays, checked in this
                        // order, so an item flagged both IsSonstHN and IsVPHN counts only as other
                        // income. The slot is (year - MinYear) * 12 + month - 1; with MinYear
                        // 2015, a payment in March 2017 goes to 2 * 12 + 2 = 26.
                        this.SonstEinnahmen[(item.BezahltAm.Value.Year - this.MinYear) * 12 + item.BezahltAm.Value.Month - 1] += item.Betrag.Value;
                    }
                    else if (item.IsVPHN)
                    {
                        this.VPEinnahmen[(item.BezahltAm.Value.Year - this.MinYear) * 12 + item.BezahltAm.Value.Month - 1] += item.Betrag.Value;
                    }
                    else
                    {
                        this.Einnahmen[(item.BezahltAm.Value.Year - this.MinYear) * 12 + item.BezahltAm.Value.Month - 1] += item.Betrag.Value;
                    }
                }
            }

            //Ausgaben
            foreach (EAAusgabe item in Anwender.AusgabeProvider)
            {
                // Expenses use the same filter as income. Each one is added both to the monthly
                // total and to its account in that year's list, so the account columns of a month
                // add up to Ausgaben for that month.
                if (!item.IsDeleted && item.Gebucht && !item.Storniert )
                {
                    this.Ausgaben[(item.BezahltAm.Value.Year - this.MinYear) * 12 + item.BezahltAm.Value.Month - 1] += item.Betrag.Value;

                    //Konten
                    this.Kontenliste[item.BezahltAm.Value.Year - MinYear].AddKonto(item.Kontierung,item.BezahltAm.Value.Month,item.Betrag.Value);
                }

            }

            //Fahrten
            foreach (EAFahrt item in Anwender.FahrtProvider)
            {
                // Trips are filtered on IsDeleted only; Gebucht and Storniert are not checked
                // here. Trips are placed by Beginn, not by a payment date.
                if (!item.IsDeleted )
                {
                    if (item.IsHB)
                    {
                        this.HBFahrten[(item.Beginn.Value.Year - this.MinYear) * 12 + item.Beginn.Value.Month - 1] += item.GesamtBetrag.Value;
                    }
                    else
                    {
                        this.SonstFahrten[(item.Beginn.Value.Year - this.MinYear) * 12 + item.Beginn.Value.Month - 1] += item.GesamtBetrag.Value;
                    }
                    // Kilometres are added for every counted trip, whether it falls under
                    // HBFahrten or SonstFahrten.
                    this.KmFahrten[(item.Beginn.Value.Year - this.MinYear) * 12 + item.Beginn.Value.Month - 1] += item.Distanz.Value;
                }
            }
        }

        /// <summary>
        /// Das Erste Jahr in dem Werte im EAModule erfasst wurden
        /// </summary>
        public int MinYear { get; private set; }
        
        /// <summary>
        /// Das letzte Jahr in dem Werte im EAModule erfasst wurden
        /// </summary>
        public int MaxYear { get; private set; }

        /// <summary>
        /// Eine Liste der Konten für jeden Jahr, dass in im EAModule erfasst wurde
        /// </summary>
        public List<JahresKontenliste> Kontenliste { get; private set; }

        /// <summary>
        /// Die Kontenliste für das angegebene Jahr
        /// </summary>
        /// <param name="year">Das zu ermittelnde Jahr</param>
        public JahresKontenliste KontenlisteYear(int year)
        {
            // Returns null for a year outside MinYear..MaxYear; KontenYear then throws
            // NullReferenceException.
            return Kontenliste.Find(row=>row.Jahr == year);
        }

        /// <summary>
        /// Liefert die Liste aller Konten im angegebenen Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Eine Liste mit Kontonummern</returns>
        public List<string> KontenYear(int year)
        {
            return KontenlisteYear(year).Konten;
        }

        /// <summary>
        /// Liefert die Liste aller Konten in diesem Datensatz
        /// </summary>
        public List<string> Konten
        {
            get
            {
                // Builds the union of all account keys over every year, without duplicates and
                // sorted. It is cached until Refresh or Dispose.
                if(_Konten == null)
                {
                    _Konten = new List<string>();
                    foreach (JahresKontenliste item in Kontenliste)
                    {
                        foreach (KeyValuePair<string,decimal[]> konto in item)
                        {
                            if(!_Konten.Contains(konto.Key))
                            {
                                _Konten.Add(konto.Key);
                            }
                        }
                    }
                    _Konten.Sort();
                }
                return _Konten;
            }
        }

        /// <summary>
        /// Daten auffrischen
        /// </summary>
        public void Refresh()
        {
            // _Konten has to be cleared before the matrix is rebuilt: pLoadAusgabeTable reads
            // Konten, and a stale cache would give wrong columns.
            _Konten = null;
            //Werde Matrix neu geladen
            pLoadDatenMatrix();

            //GewinnTable neu laden
            if (_GewinnTable != null)
            {
                // Tables that were never read stay null and are built lazily on first access. Only
                // tables that already exist are cleared and rebuilt here.
                _GewinnTable.Clear();
                this.pLoadGewinnTable();
            }

            //Einnahmentable
            if (_EinnahmenTable != null)
            {
                _EinnahmenTable.Clear();
                this.pLoadEinnahmeTable();
            }

            //Ausgabentable
            if (_AusgabenTable != null)
            {
                _AusgabenTable.Clear();
                this.pLoadAusgabeTable();
            }

            //Fahrten
            if (_FahrtenTable != null)
            {
                _FahrtenTable.Clear();
                this.pLoadFahrtTable();
            }
        }

        #region GewinnTable
        /// <summary>
        /// Werde Daten für die Periode als Gewinn aufbreiten
        /// </summary>
        public List<GewinnDataRow> GewinnTable
        {
            get
            {
                // An empty list is also treated as not loaded, so a table that comes out empty is
                // rebuilt on every access.
                if(_GewinnTable == null || _GewinnTable.Count == 0)
                {
                    _GewinnTable = new List<GewinnDataRow>((this.MaxYear - this.MinYear + 1) * 12);

                    this.pLoadGewinnTable();
                }
                return _GewinnTable;
            }
        }

        private void pLoadGewinnTable()
        {
            for (int year = MinYear; year <= MaxYear; year++)
            {
                for (int mon = 0; mon < 12; mon++)
                {
                    // Rows are added year by year, each with MonatNr 0..11, so row i reads matrix
                    // slot i.
                    this._GewinnTable.Add(new GewinnDataRow(this, year, mon));
                }
            }
        }

        /// <summary>
        /// Ermittelt die Liste der Gewinntable Row für das entsprechende Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Eine Liste mit 12 Monainszeilen (Ranges können davon abweichen)</returns>
        public List<GewinnDataRow> GewinnTableYear(int year)
        {
            return GewinnTable.FindAll(row=>row.Jahr==year);
        }

        /// <summary>
        /// Liefert den Gewinn im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Der Gewinn im Geschäftsjahr year</returns>
        public decimal GewinnYear(int year)
        {
            decimal myReturn = decimal.Zero;
            // Sums the monthly Saldo values, which is income minus expenses minus trip costs. For
            // example 1000 - 300 - 50 = 650 per month gives 7800 over twelve equal months.
            GewinnTableYear(year).ForEach(row => myReturn += row.Saldo);
            return myReturn;
        }

        /// <summary>
        /// Liefert die Einnahmen im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Die Einnahmen im Geschäftsjahr year</returns>
        public decimal EinnahmenYear(int year)
        {
            decimal myReturn = decimal.Zero;
            GewinnTableYear(year).ForEach(row => myReturn += row.Einnahme );
            return myReturn;
        }

        /// <summary>
        /// Liefert die Ausgaben im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Die Ausgaben im Geschäftsjahr year</returns>
        public decimal AusgabenYear(int year)
        {
            decimal myReturn = decimal.Zero;
            GewinnTableYear(year).ForEach(row => myReturn += row.Ausgabe);
            return myReturn;
        }

        /// <summary>
        /// Liefert die Fahrtkosten im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Die Fahrtkosten im Geschäftsjahr year</returns>
        public decimal FahrtenYear(int year)
        {
            decimal myReturn = decimal.Zero;
            GewinnTableYear(year).ForEach(row => myReturn += row.Fahrt);
            return myReturn;
        }

        #endregion GewinnTable

        #region EinnahmenTable
        /// <summary>
        /// Liefert eine Liste der Einnahmen in den einzelnen Monaten
        /// </summary>
        public List<EinnahmeDataRow> EinnahmenTable
        {
            get
            {
                if (_EinnahmenTable == null || _EinnahmenTable.Count == 0)
                {
                    _EinnahmenTable = new List<EinnahmeDataRow>((this.MaxYear - this.MinYear + 1) * 12);

                    this.pLoadEinnahmeTable();
                }
                return _EinnahmenTable;
            }
        }

        private void pLoadEinnahmeTable()
        {
            for (int year = MinYear; year <= MaxYear; year++)
            {
                for (int mon = 0; mon < 12; mon++)
                {
                    this._EinnahmenTable.Add(new EinnahmeDataRow(this, year, mon));
                }
            }
        }

        /// <summary>
        /// Ermittelt die Liste der Einnahmetable Row für das entsprechende Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Eine Liste mit 12 Monainszeilen (Ranges können davon abweichen)</returns>
        public List<EinnahmeDataRow> EinnahmenTableYear(int year)
        {
            return EinnahmenTable.FindAll(row => row.Jahr == year);
        }

        /// <summary>
        /// Werte der privaten Einnahmen im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        public decimal EinnahmenPrivatYear(int year)
        {
            decimal myReturn = decimal.Zero;
            EinnahmenTableYear(year).ForEach(row => myReturn += row.Einnahme);
            return myReturn;
        }

        /// <summary>
        /// Liefert die VP-Einnahmen im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        public decimal EinnahmenVPYear(int year)
        {
            decimal myReturn = decimal.Zero;
            EinnahmenTableYear(year).ForEach(row => myReturn += row.VPEinnahme);
            return myReturn;
        }

        /// <summary>
        /// Liefert die sonstigen Einnahmen im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        public decimal EinnahmenSonstYear(int year)
        {
            decimal myReturn = decimal.Zero;
            EinnahmenTableYear(year).ForEach(row => myReturn += row.SonstEinnahme);
            return myReturn;
        }
        #endregion EinnahmenTable

        #region AusgabenTabelle
        /// <summary>
        /// Liefert eine Liste der Ausgaben in den einzelnen Monaten
        /// </summary>
        public List<ExpandoObject> AusgabenTable
        {
            get
            {
                if (_AusgabenTable == null || _AusgabenTable.Count == 0)
                {
                    _AusgabenTable = new List<ExpandoObject>((this.MaxYear - this.MinYear + 1) * 12);

                    this.pLoadAusgabeTable();
                }
                return _AusgabenTable;
            }
        }

        private void pLoadAusgabeTable()
        {
            for (int year = MinYear; year <= MaxYear; year++)
            {
                // Every row needs the same properties, so accounts that appear in other years but
                // not in this one are collected and later added as zero columns.
                JahresKontenliste myKontenliste = this.Kontenliste[year - this.MinYear];
                List<string> missingKonten = new List<string>();
                foreach (string konto in this.Konten)
                {
                    if (!myKontenliste.Konten.Contains(konto)) missingKonten.Add(konto);
                }

                for (int mon = 0; mon < 12; mon++)
                {
                    dynamic myRow = new ExpandoObject();
                    IDictionary<string, Object> myObj = (IDictionary<string, Object>)myRow;

                    //Identifier
                    myObj.Add("MonatNr", mon);
                    // mon is 0-based, and MonthNames[0] is the first month of the current culture.
                    // The month names therefore follow the culture of the thread that builds the
                    // table.
                    myObj.Add("Monat", DateTimeFormatInfo.CurrentInfo.MonthNames[mon]);
                    myObj.Add("Jahr", year);

                    decimal mySumme = decimal.Zero;
                    // Account keys become property names next to MonatNr, Monat, Jahr and Summe.
                    // IDictionary.Add throws on a duplicate key, so an account with one of those
                    // names cannot be added.
                    foreach (KeyValuePair<string, decimal[]> kontenliste in myKontenliste)
                    {
                        myObj.Add(kontenliste.Key, kontenliste.Value[mon]);
                        // Summe covers only the accounts that exist this year; the zero columns
                        // added afterwards do not change it.
                        mySumme += kontenliste.Value[mon];
                    }

                    //Summenspalte
                    myObj.Add("Summe", mySumme);

                    //Konten die in diesem Jahr nicht vorhanden sind
                    missingKonten.ForEach(col => myObj.Add(col, decimal.Zero));
                    
                    //Zeile hinzufügen
                    this._AusgabenTable.Add(myRow);
                }
            }
        }

        /// <summary>
        /// Ermittelt die Liste der Ausgabetable Row für das entsprechende Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Eine Liste mit 12 Monainszeilen (Ranges können davon abweichen)</returns>
        public List<ExpandoObject> AusgabenTableYear(int year)
        {
            // Jahr is read through the dynamic binder, because ExpandoObject has no static Jahr
            // member.
            return AusgabenTable.FindAll(row => ((dynamic)row).Jahr == year);
        }
        #endregion AusgabenTabelle

        #region Fahrtenliste
        /// <summary>
        /// Liefert eine Liste der Fahrten in den einzelnen Monaten
        /// </summary>
        public List<FahrtDataRow> FahrtenTable
        {
            get
            {
                if (_FahrtenTable == null || _FahrtenTable.Count == 0)
                {
                    _FahrtenTable = new List<FahrtDataRow>((this.MaxYear - this.MinYear + 1) * 12);

                    this.pLoadFahrtTable();
                }
                return _FahrtenTable;
            }
        }

        private void pLoadFahrtTable()
        {
            for (int year = MinYear; year <= MaxYear; year++)
            {
                for (int mon = 0; mon < 12; mon++)
                {
                    this._FahrtenTable.Add(new FahrtDataRow(this, year, mon));
                }
            }
        }

        /// <summary>
        /// Ermittelt die Liste der Fahrtentable Row für das entsprechende Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        /// <returns>Eine Liste mit 12 Monainszeilen (Ranges können davon abweichen)</returns>
        public List<FahrtDataRow> FahrtenTableYear(int year)
        {
            return FahrtenTable.FindAll(row => row.Jahr == year);
        }
        /// <summary>
        /// Liefert die Kosten für Fahrten im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        public decimal FahrtenHBYear(int year)
        {
            decimal myReturn = decimal.Zero;
            FahrtenTableYear(year).ForEach(row => myReturn += row.HBFahrten);
            return myReturn;
        }

        /// <summary>
        /// Liefert die Kosten für Fahrten im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        public decimal FahrtenSonstYear(int year)
        {
            decimal myReturn = decimal.Zero;
            FahrtenTableYear(year).ForEach(row => myReturn += row.SonstFahrten);
            return myReturn;
        }

        /// <summary>
        /// Liefert die Kilometer für Fahrten im Jahr
        /// </summary>
        /// <param name="year">Das Jahr</param>
        public int FahrtenKmYear(int year)
        {
            int myReturn = 0;
            FahrtenTableYear(year).ForEach(row => myReturn += row.KmFahrten);
            return myReturn;
        }

        #endregion Fahrtenliste
        #region subclass
        public class GewinnDataRow
        {
            private EADatenMatrix _Matrix;
            private readonly int _Index; //Wird hier für dir Performance gecacht

            internal GewinnDataRow(EADatenMatrix matrix, int year, int month)
            {
                _Matrix = matrix;
                this.MonatNr = month;
                this.Jahr = year;
                // The index is computed once from MinYear at construction, but the values are read
                // from the matrix arrays on every access. The figures shown therefore come from
                // the arrays the matrix holds at that moment.
                _Index = (this.Jahr - _Matrix.MinYear) * 12 + this.MonatNr;

                this.Monat = DateTimeFormatInfo.CurrentInfo.MonthNames[this.MonatNr];
            }

            public int MonatNr { get; private set; }
            public string Monat { get; private set; }
            public int Jahr { get; private set; }
            public decimal Einnahme { 
                get {
                    // Total income of the month is normal, VP and other income together.
                    return _Matrix.Einnahmen[_Index] + _Matrix.VPEinnahmen[_Index] + _Matrix.SonstEinnahmen[_Index];
                } }
            public decimal Ausgabe { 
                get {
                    return _Matrix.Ausgaben[_Index];
                } }
            public decimal Fahrt { 
                get {
                    return _Matrix.HBFahrten[_Index] + _Matrix.SonstFahrten[_Index];
                } }
            public decimal Saldo { 
                get {
                    // Saldo is income minus expenses minus trip costs, all taken from the same
                    // month slot.
                    return this.Einnahme - this.Ausgabe - this.Fahrt;
                } }
        }

        public class EinnahmeDataRow
        {
            private EADatenMatrix _Matrix;
            private readonly int _Index; //Wird hier für dir Performance gecacht

            internal EinnahmeDataRow(EADatenMatrix matrix, int year, int month)
            {
                _Matrix = matrix;
                this.MonatNr = month;
                this.Jahr = year;
                // Same slot rule as GewinnDataRow: MonatNr is 0..11, so there is no - 1 here.
                _Index = (this.Jahr - _Matrix.MinYear) *12 + this.MonatNr ;

                this.Monat = DateTimeFormatInfo.CurrentInfo.MonthNames[this.MonatNr];
            }

            public int MonatNr { get; private set; }
            public string Monat { get; private set; }
            public int Jahr { get; private set; }
            public decimal Einnahme {
                get
                {
                    return _Matrix.Einnahmen[_Index];
                }
            }
            public decimal VPEinnahme
            {
                get
                {
                    return _Matrix.VPEinnahmen[_Index];
                }
            }
            public decimal SonstEinnahme
            {
                get
                {
                    return _Matrix.SonstEinnahmen[_Index];
                }
            }
            public decimal Summe
            {
                get
                {
                    return Einnahme + VPEinnahme + SonstEinnahme;
                }
            }
        }

        /// <summary>
        /// Liste, die die Konten mit dem Betrag im Jahr enthält
        /// </summary>
        public class JahresKontenliste:SortedList<KeyValuePair<string,decimal[]>>
        {
            public readonly int Jahr;

            private class JahresKontenlisteComparer : IComparer<KeyValuePair<string, decimal[]>>
            {
                public int Compare(KeyValuePair<string, decimal[]> x, KeyValuePair<string, decimal[]> y)
                {
                    // Keys are compared with string.CompareTo, which is culture-sensitive, so the
                    // account order follows the current culture.
                    return x.Key.CompareTo(y.Key);
                }
            }
            internal JahresKontenliste(int year):base(new JahresKontenlisteComparer())
            {
                Jahr = year;
            }
            internal void AddKonto(string konto, int month, decimal betrag)
            {
                int myIndex = this.pGetIndex(konto);
                // After Add the entry sits at its sorted position and not necessarily at the end,
                // so the index has to be looked up again.
                if(myIndex == -1)
                {
                    base.Add(new KeyValuePair<string, decimal[]>(konto, new decimal[12]));
                    myIndex = this.pGetIndex(konto);
                }

                base[myIndex].Value[month - 1] += betrag;
            }

            /// <summary>
            /// Linear search by exact key match. Returns -1 if the account is not present.
            /// </summary>
            private int pGetIndex(string konto)
            {
                int myReturn = -1;
                for (int i = 0; i < base.Count; i++)
                {
                    if(base[i].Key == konto)
                    {
                        myReturn = i;
                        break;
                    }
                }

                return myReturn;
            }

            private List<string> _Konten;
            /// <summary>
            /// Liefert die Liste der Konten dieses Jahres
            /// </summary>
            public List<string> Konten
            {
                get
                {
                    // Cached on first access. Accounts added after that do not appear; this does
                    // not happen in practice, because pLoadDatenMatrix creates new lists and fills
                    // them before anyone reads them.
                    if(_Konten == null)
                    {
                        _Konten = new List<string>();
                        for (int i = 0; i < this.Count; i++)
                        {
                            _Konten.Add(base[i].Key);
                        }

                    }
                    return _Konten;
                }
            }

            /// <summary>
            /// Liefert die monatlichen Ausgaben für das Konto
            /// </summary>
            /// <param name="konto">Das zu ermittelnde Konto</param>
            /// <returns>Array mit den Beträgen</returns>
            public List<decimal> KontoSummen(string konto)
            {
                foreach (KeyValuePair<string, decimal[]> pair in this)
                {
                    if (pair.Key == konto)
                    {
                        // Returns a copy of the month values, so changes to the list do not reach
                        // the matrix.
                        return new List<decimal>(pair.Value);
                    }
                }
                // An account with no expenses in this year throws instead of returning zeros.
                throw new ArgumentException(konto + " nicht vorhanden");
            }

            public decimal KontoSumme(string konto)
            {
                decimal myReturn = decimal.Zero;
                this.KontoSummen(konto).ForEach(myMonatBetrag => myReturn += myMonatBetrag);
                return myReturn;
            }
        }

        public class FahrtDataRow
        {
            private EADatenMatrix _Matrix;
            private readonly int _Index; //Wird hier für dir Performance gecacht

            internal FahrtDataRow(EADatenMatrix matrix, int year, int month)
            {
                _Matrix = matrix;
                this.MonatNr = month;
                this.Jahr = year;
                // Same slot rule as GewinnDataRow, with MonatNr 0..11.
                _Index = (this.Jahr - _Matrix.MinYear )*12 + this.MonatNr;

                this.Monat = DateTimeFormatInfo.CurrentInfo.MonthNames[this.MonatNr];
            }

            public int MonatNr { get; private set; }
            public string Monat { get; private set; }
            public int Jahr { get; private set; }
            public decimal HBFahrten
            {
                get
                {
                    return _Matrix.HBFahrten[_Index];
                }
            }
            public decimal SonstFahrten
            {
                get
                {
                    return _Matrix.SonstFahrten[_Index];
                }
            }
            public int KmFahrten
            {
                get
                {
                    return _Matrix.KmFahrten[_Index];
                }
            }
            public decimal Summe
            {
                get
                {
                    return HBFahrten + SonstFahrten;
                }
            }
        }

        #endregion subclass
    }
}
