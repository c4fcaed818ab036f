/*
 * Provides the base for standardized assessments and the list that holds them. Standardized
 * assessments serve as prototypes that set Persistable to false. A prototype produces plain
 * Assessment objects. CopyAsStandard keeps the name and records the subclass name in TypeName,
 * which is how an Anwender's copy is later matched to its prototype. CopyAsCustom, also used by
 * Clone, yields an ordinary individual assessment. Subclasses fill a copy's items by overriding
 * CreateAssessmentItem, and AddFreeTextItems helps them add free-text items.
 */
using DevExpress.Xpo;
using cyrivo.helper.list;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Basisklasse der Standardisierten Assessments
    /// </summary>
    [MapInheritance(MapInheritanceType.ParentTable)] //Standardassessments sollen kopiert werden
    public abstract class StandardAssessmentBase : Assessment, IStandardAssessment, IAssessmentViewer
    {
        protected StandardAssessmentBase(Session session) : base(session)
        {
            Persistable = false;
        }

        public override string AssessmGroup
        {
            get { return "Standardisierte Assessments"; } 
        }

        internal Assessment CopyAsStandard(Session session)
        {
            Assessment copy = Factory.XPO.NewEO<Assessment>(session);
            copy.Bezeichnung = this.Bezeichnung;
            // This subclass name, for example "StandardAssessmentPT", is what
            // ApplicableAssessments searches by.
            copy.TypeName = GetType().Name;
            this.CreateAssessmentItem(copy.Coll_AssessmentItem);
            return copy;
        }
        
        internal Assessment CopyAsCustom(Session session)
        {
            Assessment copy = Factory.XPO.NewEO<Assessment>(session);
            copy.Bezeichnung = this.Bezeichnung + "-Kopie";
            // TypeName "Assessment" turns the copy into an individual assessment, named with the
            // suffix "-Kopie".
            copy.TypeName = typeof(Assessment).Name;
            this.CreateAssessmentItem(copy.Coll_AssessmentItem);
            return copy;
        }

        /// <summary>
        /// Basisklasse für alle Klassen - verweist auf eine Kopie des Assessments
        /// </summary>
        /// <param name="collItem">Erstellung der einzelnen Items</param>
        protected virtual void CreateAssessmentItem(CYRIVOCollection collItem) { }

        /// <summary>
        /// Hängt je Bezeichnung ein Freitext-Item in dieser Reihenfolge an.
        /// </summary>
        protected static void AddFreeTextItems(CYRIVOCollection collItem, params string[] bezeichnungen)
        {
            // Order follows the argument position: ("A", "B") gives A order 0 and B order 1, each
            // with the FreierText category.
            for (int i = 0; i < bezeichnungen.Length; i++)
            {
                AssessmentItem item = Factory.XPO.NewEO<AssessmentItem>(collItem.Session);
                item.Order = i;
                item.KtgAssessmentItem = typeof(FreierText).Name;
                item.Bezeichnung = bezeichnungen[i];
                collItem.Add(item);
            }
        }

        public override object Clone()
        {
            return CopyAsCustom(this.Session);
        }

        /// <summary>
        /// Anweisung zur Befundung
        /// </summary>
        public virtual string GetInstruktion() { return null; }

        /// <summary>
        /// Beschreibung des Assessments
        /// </summary>
        public virtual string GetBeschreibung() { return null; }

        int IAssessmentViewer.Oid => this.Oid;
    }

    public sealed class StandardAssessmentList : JoinList<IStandardAssessment>, IDevXListEditorDataSource
    {
        internal StandardAssessmentList() : base() { }

        public StandardAssessmentBase GetAssessmentByType(string typeName)
        {
            foreach (IStandardAssessment item in this)
            {
                // Matches on the runtime type name; the result is null when nothing matches or the
                // match is not a StandardAssessmentBase.
                if (item.GetType().Name == typeName) return item as StandardAssessmentBase;
            }
            return null;
        }

        #region IDevXListEditorDataSource

        public string DisplayMember { get { return "Bezeichnung"; } } 

        #endregion
    }
}
