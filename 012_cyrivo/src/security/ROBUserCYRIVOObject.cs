using drametro.helper.rob;

namespace cyrivo.security
{
	/// <summary>
	/// Option eines Objekts für einen bestimmten Benutzer (ohne Angabe: den angemeldeten), z.B. die Oid
	/// des bevorzugten Assessments; je Benutzer ein eigener Abschnitt.
	/// </summary>
	public abstract class ROBUserCYRIVOObject : ROBIntegerValue
	{
		private readonly int _UserID;

		protected ROBUserCYRIVOObject() : this(UserMinister.CurrentUserIdentity.UserID) { }

		protected ROBUserCYRIVOObject(int userID)
		{
			_UserID = userID;
		}

		protected override string ConfigSection
		{
			get { return "User" + _UserID; }
		}
	}
}
