using System;
using System.Collections;
using System.ComponentModel;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Eine Liste aller für den aktuellen Anwender verfügbaren Individualassessments und Standardassessments zur Anzeige in den Benutzeroberflächen
    ///</summary>
    public sealed class AssessmentViewList : BindingList<IAssessmentViewer>, IDevXListEditorDataSource, ICloneable
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AssessmentViewList() : base() { }

        private AssessmentViewList(AssessmentViewList origin) : base()
        {
            AddRange(origin);
        }

        /// <summary>
        /// Dem Anwender einzeln zugeordnete Assessments werden hinzugefügt.
        /// Doppelte Einträge (gleiche Oid) werden nicht hinzugefügt.
        /// Gibt es schon einen Eintrag für ein Standardassessment eines bestimmten Typs, wird dieser Eintrag <b>NICHT </b>hinzugefügt.
        /// </summary>
        /// <param name="item">ein Assessment</param>
        public new void Add(IAssessmentViewer item)
        {
            // The cast requires every item to be an Assessment even though the list is typed by
            // IAssessmentViewer.
            if(!pContains((Assessment)item))base.Add(item);
        }

        /// <summary>
        /// Verfährt wie Add
        /// </summary>
        /// <param name="list">Liste von Assessments</param>
        public void AddRange(ICollection list)
        {
            foreach (Assessment item in list) Add(item);
        }

        /// <summary>
        /// Ergänzt die Liste um die möglichen Standardassessments.
        /// </summary>
        internal void AddStandardAssessments()
        {
            AddRange(AssessmentMinister.StandardAssessmentList);
        }

        private bool pContains(Assessment assessment)
        {
            // Custom assessments are de-duplicated by reference, standard ones by type name, so a
            // user's copy blocks the prototype of the same type.
            if (!assessment.Standard) return base.Contains(assessment);

            string assmTypeName = assessment.GetType().Name;

            foreach (Assessment t in this)
            {
                if (t.Standard && assmTypeName.Equals(t.TypeName)) return true;
            }
            return false;
        }
        
        public string DisplayMember { get { return nameof(Assessment.Bezeichnung); ; } }

        #region Clone
        
        public object Clone() { return new AssessmentViewList(this); }

        #endregion
    }

}
