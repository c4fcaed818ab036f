/*
 * Persisted owner role, stored in the role base class's table.
 */
using DevExpress.Xpo;

namespace cyrivo.security
{
	[MapInheritance(MapInheritanceType.ParentTable)]
	public sealed class Owner : RoleBase
	{
		public Owner() { }

		public Owner(Session session) : base(session) { }
	}
}
