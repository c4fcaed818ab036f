/*
 * Holds an Anwender's income entries, guards their removal and exports them as separated text. A
 * handler registered in the constructor blocks removing an EAEinnahme that is booked or not
 * flagged IsSonstHN, as long as the parent is live. MinYear and MaxYear scan booked, non-cancelled
 * entries for the range of their payment years. The ToString overloads narrow from a year to a
 * date range to an XPO criteria. The last overload loads the matching entries by payment date and
 * renders a header line plus one row per entry.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.xpo;
using String = cyrivo.helper.String;

namespace cyrivo.app.core
{
    public class EinnahmeProvider : CYRIVOCollection
    {
        internal EinnahmeProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty)
            :base(session, theOwner, refProperty)
        {
            pDelegateCollectionChanged();
        }

        /// <summary>
        /// Null when the collection's owner is not an Anwender.
        /// </summary>
        public Anwender Anwender
        {
            get {
                return this.Parent as Anwender;
            }
        }

        #region ItemChanged

        private void pDelegateCollectionChanged()
        {
            // Changes are ignored while the parent is missing, loading, deleted or disposed, so
            // loading and teardown never trigger the removal check.
            this.CollectionChanged += (s, e) => {
                var parent = this.Parent;
                if (parent == null || parent.IsLoading ||
                    parent.IsDeleted || parent.Disposed)
                {
                    return;
                }

                if (e.CollectionChangedType == XPCollectionChangedType.BeforeAdd ||
                    e.CollectionChangedType == XPCollectionChangedType.AfterAdd)
                {
                    //wird schon im EA-BusinessObjekt behandelt
                }
                else if (e.CollectionChangedType == XPCollectionChangedType.BeforeRemove)
                {
                    var einnahme = e.ChangedObject as EAEinnahme;
                    if (einnahme == null) return;

                    // Only entries flagged IsSonstHN and not yet booked may be removed. The
                    // exception is raised in BeforeRemove, so it comes out of the removal call.
                    if (!einnahme.IsSonstHN || einnahme.Gebucht)
                    {
                        throw new Exception("Einnahmen sind nicht löschbar!");
                    }
                }
            };
        }

        #endregion

        #region Year

        /// <summary>
        /// Starts at the current year and keeps the smallest payment year, so the result is never
        /// after this year. With no qualifying entry, it is the current year.
        /// </summary>
        public int MinYear
        {
            get {
                var minJahr = DateTime.Today.Year;

                foreach (EAEinnahme item in this)
                {
                    // Precondition: every booked, non-cancelled entry has BezahltAm set.
                    if (item.IsDeleted || !item.Gebucht || item.Storniert) continue;

                    if (item.BezahltAm.Value.Year < minJahr)
                        minJahr = item.BezahltAm.Value.Year;
                }

                return minJahr;
            }
        }

        /// <summary>
        /// Starts at 0 and falls back to the current year when nothing qualified; unlike MinYear,
        /// it can return a future payment year.
        /// </summary>
        public int MaxYear
        {
            get {
                int jahr = 0;

                foreach (EAEinnahme item in this)
                {
                    if (item.IsDeleted || !item.Gebucht || item.Storniert) continue;

                    if (item.BezahltAm.Value.Year > jahr)
                        jahr = item.BezahltAm.Value.Year;
                }

                return (jahr == 0) ? DateTime.Today.Year : jahr;
            }
        }

        /// <summary>
        /// Covers the whole calendar year up to 23:59:59 on 31 December and includes both private
        /// and other entries.
        /// </summary>
        public string ToString(int year, string separation = ";")
        {
            return this.ToString(
                new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59), separation, true, true);
        }

        public string ToString(DateTime startDatum, DateTime endDatum, string separation = ";", bool privatHN = true, bool sonstHN = true)
        {
            if (startDatum > endDatum)
            {
                Numeric.Switch(ref startDatum, ref endDatum);
            }

            // Always restricted to entries that are not cancelled and have a payment date.
            var criterias = new List<CriteriaOperator>();
            criterias.Add(CriteriaOperator.Parse("IsNull(StorniertAm)"));
            criterias.Add(CriteriaOperator.Parse("Not IsNull(BezahltAm)"));

            // Passing DateTime.MinValue as start or end leaves that side of the range open.
            if (startDatum > DateTime.MinValue)
                criterias.Add(new BinaryOperator("BezahltAm", startDatum, BinaryOperatorType.GreaterOrEqual));
            if (endDatum > DateTime.MinValue)
                criterias.Add(new BinaryOperator("BezahltAm", endDatum, BinaryOperatorType.LessOrEqual));
            // Both flags true, or both false, add no IsSonstHN filter, so both kinds are returned.
            if (privatHN & !sonstHN)
                criterias.Add(new BinaryOperator("IsSonstHN", false));
            else if (!privatHN & sonstHN)
                criterias.Add(new BinaryOperator("IsSonstHN", true));

            return this.ToString(
                GroupOperator.Combine(GroupOperatorType.And, criterias), separation);
        }

        public string ToString(CriteriaOperator criteria, string separation = ";")
        {
            // Builds an XPCollection of EAEinnahme from this collection and the criteria, sorted
            // ascending by BezahltAm.
            var einnahmen = new XPCollection<EAEinnahme>(this, criteria);
            einnahmen.Sorting = new SortingCollection(new SortProperty("BezahltAm", DevExpress.Xpo.DB.SortingDirection.Ascending));

            JoinList<string> result = new JoinList<string>();
            // The header is written with ';' and then switched to the requested separator, so it
            // matches the data rows.
            result.Add("BezahltAm;StorniertAm;HN-Nr;Beleg;Konto;Text;Typ;Betrag;Steuer;Steuer (in Prozent);Betrag (Brutto);Zahlungsart".Replace(";", separation));

            for (int i = 0; i < einnahmen.Count; i++)
            {
                var ein = einnahmen[i];
                // Each row follows the twelve header columns in order; HN-Nr, Beleg and Text have
                // the separator replaced by a space, so they cannot add columns.
                var Line = new JoinList<string>();

                //BezahltAm
                Line.Add(ein.BezahltAm.Value.ToShortDateString());

                //StorniertAm
                if (ein.Storniert)
                    Line.Add(ein.StorniertAm.Value.ToShortDateString());
                else
                    Line.Add("");

                //HN-Nr
                Line.Add(String.IfNull(ein.EARechnung.FormatedRechnNr).Replace(separation, " "));

                //Beleg
                Line.Add(String.IfNull(ein.BelegNr).Replace(separation, " "));

                //Konto
                Line.Add(String.IfNull(ein.Kontierung));

                //Text
                Line.Add(String.IfNull(ein.Bezeichnung).Replace(separation, " "));

                //Typ
                Line.Add("Einnahme");

                // Income is exported without tax, so net and gross both carry this amount and both
                // tax columns are zero.
                string betrag = Numeric.FormatDecimalAT(ein.Betrag.Value);

                //Gesamtbetrag (Netto)
                Line.Add(betrag);

                //Steuer
                Line.Add("0,00");

                //Steuer in Prozent
                Line.Add("0,00");

                //Brutto
                Line.Add(betrag);

                //Zahlungsart
                Line.Add(((Zahlart)ein.Buchungskreis.Value).ToString());


                //zum Result hinzufügen
                result.Add(Line.Join(separation));
            }

            // With no matching entries, the result is the header followed by this notice line.
            if (einnahmen.Count == 0)
            {
                result.Add("Keine Einnahmen vorhanden!");
            }

            return result.Join(Environment.NewLine);
        }

        #endregion
    }


}
