/*
 * Wraps a User as a .NET IIdentity, passing its data through with fallback values when no user is
 * set, and answers role and authorisation checks. Checks run against a flattened role list built
 * from the user's stored roles, in which an administrator or owner role also brings in the roles
 * beneath it. AddRole and RemoveRole edit the stored role collection and then call Save. Save
 * writes through the user's session only when the user is dirty, then rebuilds the flattened list.
 * Equality and hashing rest on the user ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Principal;

using cyrivo.app.core;

namespace cyrivo.security
{
    public sealed class UserIdentity : IIdentity, IUser
    {
        User _User;
        bool _IsAuthenticated;
		/// <summary>
		/// Expanded role list searched by IsInRole; it is replaced by pCopyRolesToIList, never
		/// edited in place.
		/// </summary>
		List<IRole> _Roles = new List<IRole>();
		internal UserIdentity() {}
		internal UserIdentity(User user, bool isAuthenticated) 
		{
			_User = user;
			pCopyRolesToIList();
			_IsAuthenticated = isAuthenticated;
		}

		internal User User => _User ;

		public Person Person => User == null ? null : User.Person;
		public Guid Guid => _User == null ? Guid.Empty : _User.Guid;
		public int UserID =>  _User == null ? -1 : _User.UserID;
		public IProfession Profession => _User == null ? ProfessionBase.Empty : _User.Profession;
		public string ProfessionName => Profession.Name;
		public Anwender Owner => _User == null ? null : _User.Anwender;
		public Anwender Anwender => _User == null ? null : _User.UserAsAnwender;
		public Mandant UserAsMandant  =>  _User == null ? null : _User.UserAsMandant;

		public string AuthenticationType => "cyrivo.security";
		public bool IsAuthenticated => _IsAuthenticated;
		public string Name => _User == null ? "" : _User.Name;

		public bool IsInRole(string rolenames)
		{
			if (_User == null)
				return false;
			// An empty or null argument checks RoleBase.DefaultRole instead.
			if( string.IsNullOrEmpty(rolenames))
				rolenames = RoleBase.DefaultRole;
			// Several names may be joined with '|'; any single match returns true, e.g.
			// "Office|Accountancy" is true for an owner, whose list holds both.
			foreach(string rolename in rolenames.Split('|')) {
				if( _Roles.Find(delegate(IRole item) { return item.Name == rolename; }) != null)
					return true;
		}
            return false;
        }

		public bool IsAdministrator => IsInRole("Administrator");
		public bool IsOwner => IsInRole("Owner");
		public bool IsAccountancy => IsInRole("Accountancy");
		/// <summary>
		/// An Office role counts here only when the profession is the empty profession.
		/// </summary>
		public bool IsJustOffice => (IsInRole("Office") && Profession.Equals(ProfessionBase.Empty));

		/// <summary>
		/// The object must implement ITypeRole, and the first matching role decides, widest first:
		/// an owner is granted IOwner, IOffice or IAccountancy objects and is never checked as
		/// accountancy.
		/// </summary>
		public bool IsAuthorised(object xo)
		{
			if (!IsAuthenticated)  return false;
			if (!(xo is ITypeRole)) return false;

			if (IsAdministrator)  return true;
			if (IsOwner) 
				return(xo is IOwner || xo is IOffice || xo is IAccountancy);

			if (IsAccountancy) 
				return (xo is IAccountancy);

			if (IsJustOffice) 
				return (xo is IOffice);

			return false;
		}

		public ReadOnlyCollection<IRole> RoleColl()
		{
			return new ReadOnlyCollection<IRole>(_Roles);
		}

		public void AddRole(string rolename)
		{
			if (pAddRoleIfNotExists(rolename))
				Save();
		}
		bool pAddRoleIfNotExists(string rolename)
		{
			// A user keeps one stored role, so a second add throws until the first is removed.
			if( _User.Coll_Role.Count > 0)
				throw new UserMinisterException("Vorher die andere Berechtigung entfernen!");
			RoleBase role = null;
			switch (rolename)
			{
				case "Administrator":
					throw new UserMinisterException("Ein Administrator kann nicht hinzugefügt werden!");
				case "Owner":
					// Each role that can be added requires the current identity to be an
					// administrator; "Administrator" itself is always refused.
					if (!pCheckIfMasterPrincipalIsAdministrator()) 
						throw new UserMinisterException("Ein Benutzer kann nur vom Administrator eingerichtet werden!");
					role = new Owner(_User.Session);
					break;
				case "Office":
					if (pCheckIfMasterPrincipalIsAdministrator()) {
						role = new Office(_User.Session);
					} else
						throw new UserMinisterException("Das Office kann nur vom Administrator eingerichtet werden!");
					break;
				case "Accountancy":
					if (!pCheckIfMasterPrincipalIsAdministrator())
						throw new UserMinisterException("Die Buchhaltung kann nur vom Administrator eingerichtet werden!");
					role = new Accountancy(_User.Session);
					break;
				default:
					throw new UserMinisterException("Unbekannte Rolle!");
			}
			// Only the stored collection changes here; the expanded list catches up after Save.
			_User.Coll_Role.Add(role);
			return true;
		}
		bool pCheckIfMasterPrincipalIsAdministrator()
		{
			return UserMinister.CurrentUserIdentity.IsAdministrator;
		}

		void pCopyRolesToIList()
		{
			_Roles = new List<IRole>();
			// An administrator role adds Owner, Office and Accountancy; an owner role adds Office
			// and Accountancy. Both stop the loop.
			foreach(RoleBase role in _User.Coll_Role)
			{
				if( role.IsAdministrator) {
					_Roles.Add(role);
					_Roles.Add(new Owner());
					_Roles.Add(new Office());
					_Roles.Add(new Accountancy());
					break;
				}  else if( role.Name == "Owner") {
					_Roles.Add(role);
					_Roles.Add(new Office());
					_Roles.Add(new Accountancy());
					break;
				} else
						_Roles.Add(role);
			}
		}

		public void RemoveRole(string rolename)
		{
			switch (rolename)
			{
				case "Administrator":
					throw new UserMinisterException("Der Administrator kann nicht entfernt werden!");
				case "Owner":
					throw new UserMinisterException("Ein Benutzer kann nicht entfernt werden!");
				case "Office":	break;
				case "Accountancy":  break;
				default:
					throw new UserMinisterException("Unbekannte Rolle!");
			}
			// Uses this identity's expanded roles, so administrators and owners cannot drop a
			// role.
			if (IsAdministrator || IsOwner) {
				throw new UserMinisterException("Abhängige Rollen können nicht entfernt werden!");
			}
			else if (pRemoveRoleFromUser(rolename))
				Save();
		}

		bool pRemoveRoleFromUser(string rolename)
		{
			// Returns right after Remove, so enumeration never continues over the changed
			// collection.
			foreach (RoleBase r in _User.Coll_Role)
			{
				if (r.Name == rolename)
				{
					_User.Coll_Role.Remove(r);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		///    DAO steht für Data Access Object.
		///    Es entspricht dem Repository in DDD nach Eric Evans.
		/// </summary>
		public xpo.CYRIVORepository Repository => _User == null ? null : _User.Repository;

        public void Save()
        {
			// When nothing is dirty, nothing is written and the role list is not rebuilt.
			if( _User.IsDirty)  
			{
				((xpo.CYRIVOSession)_User.Session).Save();
				pCopyRolesToIList();
			}
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UserIdentity);
        }

        /// <summary>
        /// Equal when the user IDs match; two identities without a user both report -1 and compare
        /// equal.
        /// </summary>
        public bool Equals(UserIdentity obj)
        {
            if (obj == null) return false;
            return (obj.UserID == this.UserID);
        }

        public override int GetHashCode()
        {
            // The user ID serves as the hash, which keeps hashing consistent with Equals.
            return UserID;
        }
    }
}
