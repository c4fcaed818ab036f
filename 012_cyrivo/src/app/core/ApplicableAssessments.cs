using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Eine Liste der Assessments, die einem bestimmten Anwender zugeordnet sind.
    /// </summary>
    /// <remarks>
    /// Ein Anwender kann 
    /// - mehrere Individualassessments haben.
    /// - die Standardassessments (Assessmenttypen, die standardisiert implementiert sind)
    /// ODER
    /// - ein sog. Standardarbeitsassessment (das von der APP einem Anwender einer bestimmten Berufsgruppe als Standard zugewiesen wird).
    /// </remarks>
    public class ApplicableAssessments : XPCollection<Assessment>
    {
        private Anwender _Anwender;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="anwender">Ein gültiger Anwender</param>
        public ApplicableAssessments(Anwender anwender) : base(anwender.Session, new BinaryOperator(new OperandProperty("FK_Anwender"), new OperandValue(anwender.Oid)))
        {
            _Anwender = anwender;
        }
        
        /// <summary>
        /// Der Anwender dem die AssessmentListe zugeordnet ist.
        /// </summary>
        public Anwender Anwender { get { return _Anwender; } }

        /// <summary>
        /// Legt das Standard-Standardassessment für den aktuellen Anwender fest. - Nur falls noch nicht vorhanden
        /// </summary>
        internal void InitializeStandardProfessionAssessment()
        {
            bool saveRequired = false;
            // Missing PT standard is created as both offered and default; BehDokuII is only added.
            // Saved once at the end if anything changed.
            if (!ContainsStandardAssessment(nameof(StandardAssessmentPT)))
            {
                Assessment ass = AssessmentMinister.StandardAssessmentList.GetAssessmentByType(nameof(StandardAssessmentPT)).CopyAsStandard(Session);
                ass.Anwender = _Anwender;
                ass.Offered = ass.Default = true;
                Add(ass);
                saveRequired = true;
            }

            if (!ContainsStandardAssessment(nameof(StandardAssessmentBehDokuII)))
            {
                Assessment ass = AssessmentMinister.StandardAssessmentList.GetAssessmentByType(nameof(StandardAssessmentBehDokuII)).CopyAsStandard(Session);
                ass.Anwender = _Anwender;
                Add(ass);
                saveRequired = true;
            }

            if (saveRequired) Save();
        }

        /// <summary>
        /// Weist einen bereits instanziierten Standardprototypen als Standard-Assessment dem Anwender zu
        /// </summary>
        /// <param name="assessment">Der Standardtyp</param>
        /// <returns>Das instanziierte Assessment der gewünschten Type</returns>
        /// <remarks>Ist der Standardtyp schon durch ein Standard-Arbeitsassessment belegt, so wird <b>kein</b> neues Assessment hinzugefügt.</remarks>
        public Assessment AddAsStandardAssessment(StandardAssessmentBase assessment)
        {
            // At most one copy per standard type per user; an existing copy is returned instead of
            // adding another.
            Assessment existAssm = GetStandardAssessmentByType(assessment.GetType().Name);
            if (existAssm != null) return existAssm;

            Assessment copy = assessment.CopyAsStandard(Session);
            copy.Anwender = _Anwender;
            Add(copy);
            return copy;
        }

        /// <summary>
        /// Prüft ob sich ein Standardassessment des angegebenen Typs in der Liste befindet.
        /// </summary>
        /// <param name="typeName">Der Name des Standardassessment-Typs</param>
        /// <returns>TRUE - Beinhaltet das Standardassessment, FALSE - Beinhaltet das Standardassessment nicht</returns>
        public bool ContainsStandardAssessment(string typeName)
        {
            foreach (Assessment assm in this)
            {
                // Individual assessments carry TypeName "Assessment", so this search also matches
                // them for that name.
                if (assm.TypeName == typeName) return true;
            }
            return false;
        }

        /// <summary>
        /// Liefert das Standardassessment des angegebenen Typs
        /// </summary>
        /// <param name="typeName">Der TypeName der gesuchten Assessments</param>
        public Assessment GetStandardAssessmentByType(string typeName)
        {
            foreach (Assessment assm in this)
            {
                if (assm.TypeName == typeName) return assm;
            }
            return null;
        }

        /// <summary>
        /// Die StandardAssessment für das StandardArbeitsassessment
        /// </summary>
        public Assessment GetStandardDokuAssessment() { return GetStandardAssessmentByType(nameof(StandardAssessmentBehDokuII)); }

        /// <summary>
        /// Liefert das Default Assessment
        /// </summary>
        /// <returns>Das Default Assessment des Anwenders</returns>
        public Assessment GetDefaultAssessment()
        {
            foreach (Assessment assm in this)
            {
                if(assm.Default) return assm;
            }
            // Throws rather than returning null; InitializeStandardProfessionAssessment normally
            // guarantees a default.
            throw new AssessmentMinisterException("Kein Default definiert!");
        }

        /// <summary>
        /// Liefert die Individual-Assessments
        /// </summary>
        public AssessmentViewList IndividualAssessments
        {
            get
            {
                AssessmentViewList indiv = new AssessmentViewList();
                foreach (Assessment assm in this)
                {
                    if (!assm.Standard) indiv.Add(assm);
                }
                return indiv;
            }
        }

        /// <summary>
        /// Liefert die angebotenen Assessments des Anwenders
        /// </summary>
        public AssessmentViewList OfferedAssessments
        {
            get
            {
                AssessmentViewList offered = new AssessmentViewList();
                foreach (Assessment assm in this)
                {
                    if (assm.Offered) offered.Add(assm);
                }
                return offered;
            }
        }

        /// <summary>
        /// Liefert ein bestimmtes Assessment
        /// </summary>
        /// <returns>Das Assessment mit der definierten ID</returns>
        public Assessment GetAssessmentByKey(int oid)
        {
            // Lookup by Oid; yields null if the key is not among this user's assessments.
            return Lookup(oid);
        }

        /// <summary>
        /// Assumes the session is a CYRIVOSession, otherwise this throws NullReferenceException.
        /// </summary>
        public void Save() { (Session as CYRIVOSession).Save(); } 
    }
}
