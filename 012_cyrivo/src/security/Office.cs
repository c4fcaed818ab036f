/*
 * Persisted office role, stored in the role base class's table.
 */
using DevExpress.Xpo;

namespace cyrivo.security
{
	[MapInheritance(MapInheritanceType.ParentTable)]
	public sealed class Office : RoleBase
	{
		public Office() { }

		public Office(Session session) : base(session) { }
	}
}
