/*
 * Befund is a findings record that hangs under a Serie and takes its Patient and Anwender from
 * that Serie, caching each on first read. Its persisted FK_Patient and FK_Anwender columns are
 * computed from those cached objects, not from stored state, and fall back to -1 when none is
 * reachable. Its findings items live in an aggregated BefundItem collection, which BefundungBase
 * reads through BefundItemColl and fills through CreateBefundItemBase. The label falls back from
 * the stored text to the short date and then to the assessment name.
 */
using System;
using DevExpress.Xpo;

using cyrivo.xpo;
using cyrivo.xpo.validation;
using cyrivo.fso;
using cyrivo.xpo.fso;
using cyrivo.repository.assessmentCatalogue.assessment.schema;

using cyrivo.app.persons;

namespace cyrivo.app.core
{
    public class Befund : BefundungBase
    {
        /// <summary>
        /// Datum must be filled in, and because the check is registered on the Datum property in
        /// the constructor, it applies to every instance.
        /// </summary>
        protected Befund(Session session)
            : base(session)
        {
            this["Datum"].AddValidation("ValidationDateTimeNotEmpty");
        }

        #region Beziehungen

        [Association, Persistent("FK_Serie")]
        public Serie Serie
        {
            get
            {
                return GetParent<Serie>();
            }

            set
            {
                // While XPO loads, deletes or invalidates the object, the parent is set
                // unconditionally. Otherwise only a new Befund accepts a Serie, and assigning one
                // to an existing record does nothing.
                if (IsLoading || IsDeleted || IsInvalidated)
                {
                    SetParent<Serie>(value);
                }
                else
                {
                    if (IsNew)
                    {
                        SetParent<Serie>(value);

                        if (value != null
                            && !IsLoading)
                        {
                            // Clearing the cache before writing FK_Patient makes the Patient
                            // getter read the new Serie's patient, so the private setter below
                            // stores that Oid rather than the old one.
                            _Patient = null;
                            FK_Patient = value.Patient.Oid;
                        }
                        else
                        {
                            if (value == null)
                            {
                                // Detaching a new Befund from its Serie drops the cached patient,
                                // so Patient returns null until another Serie is set.
                                _Patient = null;
                            }
                        }
                    }
                }
            }
        }

        protected override CYRIVOObject Parent
        { 
            get
            {
                return Serie;
            }
        }

        [Association(typeof(BefundItem)), Aggregated]
        protected CYRIVOCollection Coll_BefundItem
        {
            get
            {
                return GetChildren(typeof(BefundItem));
            }
        }

        protected override CYRIVOCollection BefundItemColl
        {
            get 
            {
                return Coll_BefundItem;
            }
        }

        private Patient _Patient;

        [NonPersistent]
        public Patient Patient
        {
            get
            {
                // The patient is taken from the Serie once and then kept, so later changes to the
                // Serie's patient are not seen unless the Serie setter clears the cache.
                if (_Patient == null
                    && Serie != null)
                {
                    _Patient = Serie.Patient;
                }

                return _Patient;
            }
        }

        /// <summary>
        /// Wird benötigt, um eine EASerie löschen zu können.
        /// Setzt die Detailtabelle im InTraWebDatabaseUpdater auf NULL, bevor die DELETE Aktion greift.
        /// </summary>
        [Persistent]
        public int FK_Patient
        {
            get
            {
                if (Patient == null)
                {
                    return -1;
                }

                return Patient.Oid;
            }

            // no compiler happy use of private: FK_Patient_IS_EVIL
            private set
            {
                // Outside loading the incoming value is ignored: nothing is written without a
                // patient, and otherwise the current Patient's Oid is stored. Only while loading
                // is the database value taken as it is.
                if (IsLoading == false
                    && Patient == null)
                {
                    return;
                }
                if (IsLoading)
                {
                    SetPropertyValue<int>("FK_Patient", value);
                }
                else
                {
                    SetPropertyValue<int>("FK_Patient", Patient.Oid);
                }
            }
        }

        private Anwender _Anwender;

        public override Anwender Anwender
        {
            get
            {
                // This uses the same lazy caching as Patient, but nothing in this class resets it,
                // so the first Serie's Anwender is kept.
                if (_Anwender == null
                    && Serie != null)
                {
                    _Anwender = Serie.Anwender;
                }

                return _Anwender;
            }
        }
        
        /// <summary>
        /// Zur Zuordnung zu einem Anwender. Wird benoetigt, um eine EASerie eindeutig
        /// zuordnen zu koennen. Hier muss Null moeglich sein.
        /// </summary>
        [Persistent]
        public int FK_Anwender
        {
            get
            {
                if (Anwender == null)
                {
                    return -1;
                }

                return Anwender.Oid;
            }

            // no compiler happy use of private: FK_Anwender_IS_EVIL
            private set
            {
                // The supplied value is never used. When an Anwender is reachable its Oid is
                // written, and otherwise the call does nothing.
                if (Anwender == null)
                {
                    return;
                }
                SetPropertyValue<int>("FK_Anwender", Anwender.Oid);
            }
        }

        #endregion

        [Size(50)]
        public string Beschriftung
        {
            get
            {
                // A null stored label first becomes empty text, so both null and empty fall
                // through to the fallbacks. With a Datum the label is its short date string, and
                // without one it is the Assessment name.
                string beschriftung = cyrivo.helper.String.IfNull(GetValue<string>("Beschriftung"));
                
                if (beschriftung == "")
                {
                    DateTime? datum = Datum;

                    if (datum.HasValue 
                        && datum != null
                        && datum.HasValue
                        && datum != null)
                    {
                        return datum.Value.ToShortDateString();
                    }
                    return Assessment.Bezeichnung;
                }

                return beschriftung;
            }

            set
            {
                SetValue<Beschriftung>(value);
            }
        }

        public bool IsUsed
        {
            get
            {
                // A Befund counts as used as soon as one item is not empty. With no items, or only
                // empty ones, the result is false.
                foreach (BefundItem item in Coll_BefundItem)
			    {
                    if (item.IsEmpty == false)
                    {
                        return true;
                    }
			    }

                return false;
            }
        }

        protected override BefundItemBase CreateBefundItemBase()
        {
            // The new item is created in the same session as the item collection, before
            // BefundungBase assigns its AssessmentItem and adds it to that collection.
            return Factory.XPO.NewEO<BefundItem>(Coll_BefundItem.Session);
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
