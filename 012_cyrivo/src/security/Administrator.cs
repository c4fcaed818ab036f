/*
 * Persisted administrator role, stored in the role base class's table.
 */
using DevExpress.Xpo;

namespace cyrivo.security
{
	[MapInheritance(MapInheritanceType.ParentTable)]
	public sealed class Administrator : RoleBase
	{
		public Administrator() { }

		public Administrator(Session session) : base(session) { }
	}
}
