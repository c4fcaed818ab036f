/*
 * Checks a batch of Scheine for billing with a contract partner and splits them into valid and
 * invalid. ValidateScheine keeps the list and resets each Schein. It then runs four passes (Schein
 * data, Zuweiser, Patient, Leistungen), and each pass ORs failure flags into Validity. A Schein
 * that no pass flagged ends as OK. The single field checks are protected virtual, so a subclass
 * can replace individual rules. ValidatedScheine and InValidatedScheine read back the list stored
 * by the last ValidateScheine call, so that call must come first.
 */
using System.Collections.Generic;
using cyrivo.app;
using cyrivo.helper;

namespace cyrivo.app.core
{
    public class DefaultVPFaktura : IVPFaktura
    {
        /// <summary>
        /// Set by ValidateScheine and read by both result properties. It is null until then, so
        /// reading either property earlier throws.
        /// </summary>
        private List<VPScheinEditValue> _SourceScheine;

        public DefaultVPFaktura(VPContract contract)
        {
            VPContract = contract;
        }

        /// <summary>
        /// Der Vertragspartner
        /// </summary>
        public VPContract VPContract { get; private set; }

        public void ValidateScheine(List<VPScheinEditValue> scheine)
        {
            _SourceScheine = scheine;

            foreach (var sev in scheine)
            {
                // Reset first so that flags from an earlier run do not carry over into this one.
                sev.Validity = VPScheinInvalid.NotChecked;

                pValidateScheinDaten(sev);
                pValidateZuweiserDaten(sev);
                pValidatePatientenDaten(sev);
                pValidateLeistungen(sev);

                // It is still NotChecked only when no pass ORed in a flag, because the passes
                // never set OK themselves.
                if (sev.Validity == VPScheinInvalid.NotChecked)
                {
                    sev.Validity = VPScheinInvalid.OK;
                }
            }
        }

        private void pValidateScheinDaten(VPScheinEditValue sev)
        {
            if (!CheckVerordnungDatum(sev.Schein))
            {
                sev.Validity |= VPScheinInvalid.VerordnungDatum_ungueltig;
            }

            if (!CheckAbgabeDatum(sev.Schein))
            {
                sev.Validity |= VPScheinInvalid.AbgabeDatum_ungueltig;
            }

            if (!CheckKAT(sev.Schein))
            {
                sev.Validity |= VPScheinInvalid.Versichertenkategorie_ungueltig;
            }

            if (!CheckBSART(sev.Schein))
            {
                sev.Validity |= VPScheinInvalid.Scheinart_ungueltig;
            }
        }

        private void pValidateZuweiserDaten(VPScheinEditValue sev)
        {
            var z = sev.Schein.Zuweiser;

            // Without a Zuweiser the field checks are skipped, so only Zuweiser_fehlt is reported.
            if (z == null)
            {
                sev.Validity |= VPScheinInvalid.Zuweiser_fehlt;
                return;
            }

            if (!CheckFACHU(z))
            {
                sev.Validity |= VPScheinInvalid.Fachgebiet_Zuweiser_ungueltig;
            }

            if (!CheckVPNrU(z))
            {
                sev.Validity |= VPScheinInvalid.VPNr_Zuweiser_ungueltig;
            }
        }

        private void pValidatePatientenDaten(VPScheinEditValue sev)
        {
            var p = sev.Schein.Patient;

            // A missing patient returns early and skips the social insurance checks.
            if (p == null)
            {
                sev.Validity |= VPScheinInvalid.Patient_fehlt;
                return;
            }

            // Patients whose KATEditValue.IsAuslaender is true skip the social insurance number
            // check.
            if (!sev.Schein.KATEditValue.IsAuslaender && !CheckPatSozVersNr(p))
            {
                sev.Validity |= VPScheinInvalid.Patient_SozVersNr_ungueltig;
            }

            if (!sev.Schein.KATEditValue.IsAuslaender && sev.IsNichtSelbstVersichert && !CheckPatSozVersNr(p))
            {
                sev.Validity |= VPScheinInvalid.HV_SozVersNr_ungueltig;
            }
        }

        private void pValidateLeistungen(VPScheinEditValue sev)
        {
            // Starts pessimistic and turns OK once any Leistung passes. Three Leistungen with one
            // valid leave the Schein unflagged, while an empty list sets
            // Alle_Leistungen_ungueltig.
            var scheinValidity = VPScheinInvalid.Alle_Leistungen_ungueltig;

            foreach (var l in sev.Leistungen)
            {
                l.Validity = VPLeistungInvalid.NotChecked;

                if (l.IsCHKZ && !l.Leistung.HasCHKZ)
                {
                    // Plain assignment replaces NotChecked. The next check ORs, so a Leistung can
                    // carry both missing authorization and missing reason.
                    l.Validity = VPLeistungInvalid.Bewilligung_fehlt;
                }
                if (l.IsGRUN && !l.Leistung.HasGRUN)
                {
                    l.Validity |= VPLeistungInvalid.Begruendung_fehlt;
                }

                // Only Leistungen with no flag become OK, and only those appear in
                // VPScheinEditValue.ValideLeistungen.
                if (l.Validity == VPLeistungInvalid.NotChecked)
                {
                    l.Validity = VPLeistungInvalid.OK;
                    scheinValidity = VPScheinInvalid.OK;
                }
            }

            if (scheinValidity == VPScheinInvalid.Alle_Leistungen_ungueltig)
            {
                sev.Validity |= VPScheinInvalid.Alle_Leistungen_ungueltig;
            }
        }

        /// <summary>
        /// A missing or future date fails outright. A date up to today must still pass the
        /// property's own validation through the indexer.
        /// </summary>
        protected virtual bool CheckVerordnungDatum(Schein schein)
        {
            if (schein.VerordnungDatum.HasValue)
            {
                if (schein.VerordnungDatum.Value.Date <= System.DateTime.Today)
                {
                    return schein[nameof(schein.VerordnungDatum)].IsValid;
                }
            }

            return false;
        }

        protected virtual bool CheckAbgabeDatum(Schein schein)
        {
            if (schein.AbgabeDatum.HasValue)
            {
                if (schein.AbgabeDatum.Value.Date <= System.DateTime.Today)
                {
                    return schein[nameof(schein.AbgabeDatum)].IsValid;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks presence only; the category value itself is not examined here.
        /// </summary>
        protected virtual bool CheckKAT(Schein schein)
        {
            return schein.KATID.HasValue;
        }

        protected virtual bool CheckBSART(Schein schein)
        {
            return schein.BSART.HasValue;
        }

        /// <summary>
        /// The Diagnose text after IfNull() must have at least two characters, so one letter fails
        /// and two pass.
        /// </summary>
        protected virtual bool CheckDiagnose(Schein schein)
        {
            return schein.Diagnose.IfNull().Length > 1;
        }

        protected virtual bool CheckFACHU(Zuweiser zuweiser)
        {
            return zuweiser.FACH != null;
        }

        protected virtual bool CheckVPNrU(Zuweiser zuweiser)
        {
            // Null or empty numbers fail without reaching ValidationVPNr.
            if (string.IsNullOrEmpty(zuweiser.VPNr))
            {
                return false;
            }
            else
            {
                return ValidationVPNr.CheckVPNr(zuweiser.VPNr);
            }
        }

        protected virtual bool CheckPatSozVersNr(Patient patient)
        {
            return ValidationSozVersNrForGebDat.CheckSozVersNr(patient.FullSozVersNr);
        }

        /// <summary>
        /// Builds a new list on every read and keeps only Scheine whose Validity is exactly OK.
        /// </summary>
        public List<VPScheinEditValue> ValidatedScheine
        {
            get
            {
                var sd = new List<VPScheinEditValue>();

                foreach (var se in _SourceScheine)
                {
                    if (se.Validity == VPScheinInvalid.OK)
                    {
                        sd.Add(se);
                    }
                }

                return sd;
            }
        }

        public List<VPScheinEditValue> InValidatedScheine
        {
            get
            {
                var sd = new List<VPScheinEditValue>();

                foreach (var se in _SourceScheine)
                {
                    // Compares the enum numerically, so any Validity value above OK counts. The
                    // list is therefore not built as the exact complement of ValidatedScheine.
                    if (se.Validity > VPScheinInvalid.OK)
                    {
                        sd.Add(se);
                    }
                }

                return sd;
            }
        }
    }
}
