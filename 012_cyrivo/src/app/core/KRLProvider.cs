/*
 * A CYRIVOCollection whose items are sorted ascending by EAFiskalJournal.JournalNr, and whose
 * Parent is read as an Anwender.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Das Fiskaljournal eines Anwenders, nach Journalnummer.
	/// </summary>
	public sealed class KRLProvider : CYRIVOCollection
	{
		internal KRLProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty)
		{
			Sorting = new SortingCollection(new SortProperty(nameof(EAFiskalJournal.JournalNr), DevExpress.Xpo.DB.SortingDirection.Ascending));
		}

		public Anwender Anwender
		{
			// Null when the owning Parent is not an Anwender.
			get { return Parent as Anwender; }
		}
	}
}
