/*
 * Persisted accountancy role, stored in the role base class's table.
 */
using DevExpress.Xpo;

namespace cyrivo.security
{
	[MapInheritance(MapInheritanceType.ParentTable)]
	public sealed class Accountancy : RoleBase
	{
		public Accountancy() { }

		public Accountancy(Session session) : base(session) { }
	}
}
