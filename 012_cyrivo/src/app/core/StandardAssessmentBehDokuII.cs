/*
 * A standard assessment whose items are two free-text fields, Maßnahmen and Verlauf. It is stored
 * in the table of its parent class.
 */
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Behandlungsdokumentation: das Standardassessment für die Dokumentation jeder Behandlung.
	/// </summary>
	[MapInheritance(MapInheritanceType.ParentTable)]
	public sealed class StandardAssessmentBehDokuII : StandardAssessmentBase
	{
		/// <summary>
		/// The constructor is private, so other classes cannot create instances with new.
		/// </summary>
		private StandardAssessmentBehDokuII(Session session) : base(session) { }

		public override string Bezeichnung
		{
			get { return "Behandlungsdokumentation"; }
		}

		protected override void CreateAssessmentItem(CYRIVOCollection collItem)
		{
			AddFreeTextItems(collItem, "Maßnahmen", "Verlauf");
		}
	}
}
