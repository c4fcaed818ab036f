/*
 * Answers and changes which access a therapist has granted to another user. Lookups filter the
 * current session's PermissionCache in memory. GetPermissionType adds the rule that a therapist's
 * own user always has full access, and IsPermissionTypeGranted compares that result with a
 * required level. SetPermissionType lets only the logged-in granting therapist create, update or
 * delete the grant for a pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler
{
	public class Permission : DbPermission
	{
		public Permission() { }

		public Permission(Guid grantedByTherapistGuid, Guid grantedToUserGuid, PermissionType permissionType)
		{
			GrantedByTherapistGuid = grantedByTherapistGuid;
			GrantedToUserGuid = grantedToUserGuid;
			PermissionType = permissionType;
		}

		/// <summary>
		/// Relies on the numeric order of PermissionType: A counts as contained in B when its value
		/// is not greater, so any higher level also grants the lower one.
		/// </summary>
		public static bool IsPermissionTypeSubsetOf(PermissionType permissionTypeA, PermissionType permissionTypeB)
		{
			return (permissionTypeA <= permissionTypeB);
		}

		public static IEnumerable<Permission> SelectByGrantedByTherapistGuid(Guid grantedByTherapistGuid)
		{
			return Session.CurrentSession.PermissionCache.Where(permission => permission.GrantedByTherapistGuid == grantedByTherapistGuid);
		}

		public static IEnumerable<Permission> SelectByGrantedToUserGuid(Guid grantedToUserGuid)
		{
			return Session.CurrentSession.PermissionCache.Where(permission => permission.GrantedToUserGuid == grantedToUserGuid);
		}

		public static Permission SelectByGrantedByGuidAndGrantedToGuid(Guid grantedByTherapistGuid, Guid grantedToUserGuid)
		{
			// If several cached grants match the pair, the first one is returned; no match gives
			// null.
			return Session.CurrentSession.PermissionCache.FirstOrDefault(
				permission => (permission.GrantedByTherapistGuid == grantedByTherapistGuid) && (permission.GrantedToUserGuid == grantedToUserGuid));
		}

		public static PermissionType GetPermissionType(Guid grantedByTherapistGuid, Guid grantedToUserGuid)
		{
			Therapist grantedToTherapist = Therapist.SelectByUserGuid(grantedToUserGuid);
			// A user who is the granting therapist's own login gets ReadWrite without any stored
			// grant; otherwise a missing grant means None.
			if ((grantedToTherapist != null) && (grantedToTherapist.Guid == grantedByTherapistGuid))
			{
				return PermissionType.ReadWrite;
			}

			Permission permission = SelectByGrantedByGuidAndGrantedToGuid(grantedByTherapistGuid, grantedToUserGuid);
			return ((permission == null) ? PermissionType.None : permission.PermissionType);
		}

		public static bool IsPermissionTypeGranted(Guid grantedByTherapistGuid, Guid grantedToUserGuid, PermissionType permissionType)
		{
			return IsPermissionTypeSubsetOf(permissionType, GetPermissionType(grantedByTherapistGuid, grantedToUserGuid));
		}

		public static void SetPermissionType(Guid grantedByTherapistGuid, Guid grantedToUserGuid, PermissionType permissionType)
		{
			TherapistUser currentTherapistUser = Session.CurrentSession.User as TherapistUser;
			if ((currentTherapistUser == null) || (currentTherapistUser.TherapistGuid != grantedByTherapistGuid))
			{
				throw new InvalidOperationException("The therapist must be logged in to grant permissions.");
			}
			if (currentTherapistUser.UserGuid == grantedToUserGuid)
			{
				throw new InvalidOperationException("The therapist can't grant permissions to himself.");
			}

			Permission permission = SelectByGrantedByGuidAndGrantedToGuid(grantedByTherapistGuid, grantedToUserGuid);
			// None deletes the grant and does nothing if there is none; an existing grant is
			// updated in place; otherwise a new one is saved. Through this method a pair therefore
			// keeps at most one grant.
			if (permissionType == PermissionType.None)
			{
				permission?.Delete();
			}
			else if (permission != null)
			{
				permission.PermissionType = permissionType;
				permission.Save();
			}
			else
			{
				permission = new Permission(grantedByTherapistGuid, grantedToUserGuid, permissionType);
				permission.Save();
			}
		}
	}
}
