/*
 * Manages one Anwender's assessments. It lazily builds and caches the assessments assigned to the
 * Anwender and a combined display list, and it marks which assessments are offered and which
 * single one is the default. It also creates, copies and deletes individual assessments. Standard
 * assessments exist as prototype objects in one static list shared by all instances. The
 * Anwender's own standard entries are plain Assessment copies whose TypeName holds the prototype's
 * type name, so a prototype and its copy are matched by that name. Create, copy and delete save
 * through the Anwender and then patch whichever cached lists already exist, while OfferThis and
 * SetDefault save through ApplicableAssessments.
 */
using DevExpress.Xpo;
using System;
using System.Collections;
using System.Collections.Generic;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.xpo;
using String = cyrivo.helper.String;

namespace cyrivo.app.core
{
    /// <summary>
    /// Die Verwaltungsklasse gibt konfigurierte Assessments vom aktuellen Anwender/Therapeuten aus.
    /// Außerdem kann sie neue Assessments anlegen, Assessments löschen oder kompl. neu erstellen.
    /// </summary>
    public sealed class AssessmentMinister
    {
        #region Fields

        private Anwender _Anwender;
        private AssessmentViewList _ListOfAllAssessments;
        private ApplicableAssessments _ApplicableAssessments;
        /// <summary>
        /// Set only while SetDefault is switching the default, so a SetDefault call reached again
        /// during that switch returns without doing anything.
        /// </summary>
        private bool _IsPerformingDefaultPropertyChanged = false;

        /// <summary>
        /// Static, so the prototypes are built once and shared by every AssessmentMinister in the
        /// process.
        /// </summary>
        private static StandardAssessmentList _StandardAssessmentList;

        #endregion

        #region CTor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="anwender">Ein gültiger Anwender</param>
        internal AssessmentMinister(Anwender anwender)
        {
            _Anwender = anwender;
        }

        #endregion
        
        /// <summary>
        /// Die Gesamtliste der verfügbaren Individualassessments und Standardassessments
        /// </summary>
        public AssessmentViewList ListOfAllAssessments
        {
            get
            {
                // Built on first read only; later creates, copies and deletes reach this list
                // through pRefreshLists rather than a rebuild.
                if (_ListOfAllAssessments == null)
                {
                    _ListOfAllAssessments = new AssessmentViewList();
                    
                    //1. Individual
                    foreach (Assessment assessment in ApplicableAssessments.IndividualAssessments)
                    {
                        // Reading ApplicableAssessments here can trigger its one-time creation,
                        // including the saving of the initial standard copies.
                        _ListOfAllAssessments.Add(assessment);
                    }
                    
                    //2. Standard
                    _ListOfAllAssessments.AddStandardAssessments();
                }
                return _ListOfAllAssessments;
            }
        }

        /// <summary>
        /// Die Liste der dem aktuellen Anwender zugeordneten Assessments.
        /// </summary>
        public ApplicableAssessments ApplicableAssessments
        {
            get
            {
                if (_ApplicableAssessments == null)
                {
                    _ApplicableAssessments = new ApplicableAssessments(_Anwender);
                    // Runs once per minister, right after the collection is created: it adds a
                    // StandardAssessmentPT copy (offered and default) and a
                    // StandardAssessmentBehDokuII copy only when the Anwender lacks them, and
                    // saves only if one was added.
                    _ApplicableAssessments.InitializeStandardProfessionAssessment();
                }
                return _ApplicableAssessments;
            }
        }

        /// <summary>
        /// Zum Anbieten von Individualassessments
        /// </summary>
        public void OfferThis(ICollection assessmentsToOffer)
        {
            // Both checks run before anything changes, so an empty selection or an invalid
            // Anwender leaves every Offered flag untouched.
            if (assessmentsToOffer.Count == 0) throw new AssessmentMinisterException("Leere Liste!");
            if (!_Anwender.IsValid)  throw new AssessmentMinisterException("Ungültige Anwenderdaten!");
            
            foreach (Assessment assessment in ApplicableAssessments)
            {
                // The default assessment stays offered; every other one is reset, so the passed
                // collection alone decides what else is offered.
                if (assessment.Default) continue;
                assessment.Offered = false; //Alle Assessments in der Liste ApplicableAssessments anbieten=false setzen.
            }

            foreach (Assessment assessment in assessmentsToOffer)
            {
                // A positive Oid is taken as a stored assessment of this Anwender and looked up by
                // key; Oid 0 is taken as a standard prototype from StandardAssessmentList.
                if (assessment.Oid > 0)
                {
                    ApplicableAssessments.GetAssessmentByKey(assessment.Oid).Offered = true;
                }
                else //Standard
                {
                    StandardAssessmentBase stdAssm = (StandardAssessmentBase)assessment;
                    // The prototype is mapped to the Anwender's own copy by type name; with no
                    // copy yet, AddAsStandardAssessment creates one and that copy is offered.
                    Assessment assessInAppAssms = ApplicableAssessments.GetStandardAssessmentByType(stdAssm.TypeName);

                    if (assessInAppAssms != null) assessInAppAssms.Offered = true;
                    else
                    {
                        ApplicableAssessments.AddAsStandardAssessment(stdAssm).Offered = true;
                    }
                }
            }
            // One save covers all flag changes and any copies added in the loop.
            ApplicableAssessments.Save();
        }

        /// <summary>
        /// Legt fest welches Assessment in den Anwendungen als Standard gelten soll
        /// </summary>
        public void SetDefault(Assessment assessment)
        {
            
            // A standard prototype has a subclass type rather than Assessment itself, so it is
            // replaced by the Anwender's copy with the matching TypeName; a StandardAssessmentPT
            // prototype, for example, becomes the Assessment whose TypeName is
            // "StandardAssessmentPT".
            if (!assessment.GetType().Equals(typeof(Assessment))) //Standardassessment
            {
                assessment = ApplicableAssessments.GetStandardAssessmentByType(assessment.GetType().Name);
            }

            // Null here means a prototype for which the Anwender has no copy yet.
            if (assessment == null) throw new AssessmentMinisterException("Prototyp kann nicht bearbeitet werden!");
            // Making the current default the default again does nothing.
            if (assessment.Default || _IsPerformingDefaultPropertyChanged) return;

            try
            {
                _IsPerformingDefaultPropertyChanged = true;
                foreach (Assessment assm in ApplicableAssessments)
                {
                    // Clearing every other default leaves at most one Default in the list; the new
                    // default is also forced to Offered.
                    if (assm != assessment && assm.Default) assm.Default = false;
                }
                assessment.Offered = assessment.Default = true;
                ApplicableAssessments.Save();
            }
            finally
            {
                // Reset in finally, so a failing save does not leave SetDefault blocked for good.
                _IsPerformingDefaultPropertyChanged = false;
            }
        }

        /// <summary>
        /// Die Liste der verfügbaren Standardassessments
        /// </summary>
        public static StandardAssessmentList StandardAssessmentList
        {
            get
            {
                if (_StandardAssessmentList == null)
                {
                    List<System.Type> l = Factory.XPO.FilterCYRIVOInterface(nameof(IStandardAssessment));
                    _StandardAssessmentList = new StandardAssessmentList();
                    foreach (System.Type type in l)
                    {
                        try
                        {
                            // Each prototype is created in the global session, not in an
                            // Anwender's session.
                            IStandardAssessment t = (IStandardAssessment)Factory.XPO.NewEO(Factory.XPO.GlobalSession, type);
                            if (t != null) _StandardAssessmentList.Add(t);
                        }
                        catch (Exception ex)
                        {
                            // Only the message is carried over; the original exception is not
                            // attached as inner exception.
                            throw new AssessmentMinisterException(ex.Message);
                        }
                    }
                }
                return _StandardAssessmentList;
            }
        }

        /// <summary>
        /// Legt das Assessment neu an. Löscht das Assessment wenn es eine ungültige Konfiguraton aufweist.
        /// </summary>
        /// <returns>Das erstellte Assessment</returns>
        public Assessment AddNewAssessment()
        {
            return AddNewAssessment(null);
        }

        public Assessment AddNewAssessment(string bezeichnung)
        {
            // Its TypeName marks it as a plain Assessment rather than a copy of a standard type.
            Assessment newAssm = Factory.XPO.NewEO<Assessment>(_Anwender.Session);
            newAssm.Anwender = _Anwender;
            // A null name is passed to String.IfNull together with the fallback "Neues
            // Assessment".
            newAssm.Bezeichnung = String.IfNull(bezeichnung, "Neues Assessment");
            newAssm.TypeName = typeof(Assessment).Name;
            // Every new assessment starts with one free-text item named "Neues Item".
            newAssm.AddNewAssessmentItem(AssessmentItem.GetKtgAssessmentItem("FreierText"), "Neues Item");
            // Saved through the Anwender before the cached lists are patched.
            _Anwender.Save();
            pRefreshLists(newAssm);
            return newAssm;
        }

        public void RemoveAssessment(Assessment assessment)
        {
            // Checked before Delete, so a non-customizable assessment stays untouched.
            if (!assessment.Customizable) throw new CYRIVOObjectException("Dieses Obj ist nicht änderbar!");
            
            assessment.Delete();
            _Anwender.Save();
            // After Delete the assessment reports IsDeleted, so pRefreshLists takes the removal
            // branch.
            pRefreshLists(assessment);
        }

        public Assessment CopyAssessment(Assessment prototyp)
        {
            // For a standard prototype, Clone returns CopyAsCustom, a plain Assessment named with
            // the suffix "-Kopie".
            Assessment newAssm = (Assessment)prototyp.Clone();
            newAssm.Anwender = _Anwender;
            _Anwender.Save();
            pRefreshLists(newAssm);
            return newAssm;
        }

        /// <summary>
        /// Updates only lists that are already built; a list not yet built reads current data on
        /// its first access. Deleted assessments are removed and others added, and
        /// AssessmentViewList.Add skips entries it already holds.
        /// </summary>
        private void pRefreshLists(Assessment assessment)
        {
            if (assessment.IsDeleted)
            {
                if (_ApplicableAssessments != null) _ApplicableAssessments.Remove(assessment);
                if (_ListOfAllAssessments != null) _ListOfAllAssessments.Remove(assessment);
            }
            else
            {
                if (_ApplicableAssessments != null) _ApplicableAssessments.Add(assessment);
                if (_ListOfAllAssessments != null) _ListOfAllAssessments.Add(assessment);
            }
        }

        /// <summary>
        /// Stored assessments match by Oid alone, while two Oid-0 objects match only when their
        /// runtime types are equal. For example, Oid 7 and 7 gives true, two StandardAssessmentPT
        /// prototypes give true, a StandardAssessmentPT and a StandardAssessmentBehDokuII prototype
        /// give false, and Oid 0 against 5 gives false.
        /// </summary>
        public static bool Equals(Assessment assm1, Assessment assm2)
        {
            // The non-short-circuit & and | only compare references here; two nulls count as
            // equal, and a single null as unequal.
            if (assm1 == null & assm2 == null) return true;
            if (assm1 == null | assm2 == null) return false;

            if(assm1.Oid == assm2.Oid)  //Standards sind immer 0, gleich auch wenn stdtyp unterschiedlich
            {
                if (assm1.Oid > 0) return true;
                if(assm1.GetType().Equals(assm2.GetType())) return true;
            }
            return false;
        }

        #region Statics

        /// <summary>
        /// Die Liste der verfügbaren Itemkategorien
        /// </summary>
        public static KtgAssmItemList KtgAssmItemList
        {
            get
            {
                // Not cached: every read scans the types again and creates new instances.
                List<System.Type> l = Factory.XPO.FilterCYRIVOInterface(nameof(IKtgAssmItem));
                KtgAssmItemList _KtgAssmItemList = new KtgAssmItemList();
                foreach (System.Type type in l)
                {
                    try
                    {
                        // The true argument allows non-public constructors, and the categories
                        // shown have internal ones. AddKtgAssmItem throws if a second category
                        // reports Default.
                        IKtgAssmItem t = (IKtgAssmItem)Activator.CreateInstance(type, true);
                        if (t != null) _KtgAssmItemList.AddKtgAssmItem(t);
                    }
                    catch (Exception ex)
                    {
                        throw new AssessmentMinisterException(ex.Message);
                    }
                }
                return _KtgAssmItemList;
            }
        }

        #endregion
    }
}
