using DevExpress.Xpo;

namespace cyrivo.security
{
	/// <summary>
	/// Eine Berechtigung eines Users; der Name ist der Klassenname. Administrator umfasst Owner, Owner
	/// umfasst Office und Accountancy. Ohne Session ein bloßer Name (ListOfAllRoles).
	/// </summary>
	public abstract class RoleBase : XPObject, IRole
	{
		/// <summary>
		/// Die Rolle, nach der gefragt wird, wenn kein Rollenname angegeben ist.
		/// </summary>
		public static readonly string DefaultRole = typeof(Office).Name;

		private User _User;

		protected RoleBase() { }

		protected RoleBase(Session session) : base(session) { }

		[Association, Persistent("FK_User")]
		internal User User
		{
			get { return _User; }
			set { SetPropertyValue("User", ref _User, value); }
		}

		public string Name
		{
			get { return GetType().Name; }
		}

		public bool IsAdministrator
		{
			get { return this is Administrator; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
