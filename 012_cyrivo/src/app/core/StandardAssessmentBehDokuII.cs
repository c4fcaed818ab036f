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
		private StandardAssessmentBehDokuII(Session session) : base(session) { }

		public override string Bezeichnung
		{
			get { return "Behandlungsdokumentation"; }
		}

		protected override void CreateAssessmentItem(CYRIVOCollection collItem)
		{
			string[] items = { "Maßnahmen", "Verlauf" };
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
