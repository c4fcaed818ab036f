using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Physiotherapeutischer Befund: das Standardassessment, das jeder Anwender angeboten und als
	/// Vorgabe bekommt.
	/// </summary>
	[MapInheritance(MapInheritanceType.ParentTable)]
	public sealed class StandardAssessmentPT : StandardAssessmentBase
	{
		private StandardAssessmentPT(Session session) : base(session) { }

		public override string Bezeichnung
		{
			get { return "Physiotherapeutischer Befund"; }
		}

		protected override void CreateAssessmentItem(CYRIVOCollection collItem)
		{
			AddFreeTextItems(collItem, "Anamnese", "Befund", "Therapieziel", "Maßnahmen");
		}
	}
}
