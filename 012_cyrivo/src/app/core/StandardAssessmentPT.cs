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
			string[] items = { "Anamnese", "Befund", "Therapieziel", "Maßnahmen" };
			for (int i = 0; i < items.Length; i++)
			{
				AssessmentItem item = Factory.XPO.NewEO<AssessmentItem>(collItem.Session);
				item.Order = i;
				item.KtgAssessmentItem = typeof(FreierText).Name;
				item.Bezeichnung = items[i];
				collItem.Add(item);
			}
		}
	}
}
