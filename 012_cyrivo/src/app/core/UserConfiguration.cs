/*
 * Gives the signed-in user a per-user folder on disk, role checks for types, and access to that
 * user's stored settings, all through one lazily built singleton. The folders live under the
 * data-store folder as Benutzer\<name> (<guid>) and are created on demand. The user folder, the
 * owner folder and the settings object are each cached on their first non-null result and kept for
 * the life of the instance. Role checks turn the marker interfaces a type implements into a
 * pipe-joined role string, which UserMinister.IsInRole evaluates.
 */
using System;
using cyrivo.fso;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.security;
using cyrivo.security.list;

namespace cyrivo.app.core
{
	
	public sealed class UserConfiguration 
	{
		Folder _UserFolder;
		Folder _OwnerFolder;
		XMLConfigurationUser _XMLConfigurationUser;

		private UserConfiguration()
		{
		}
		private class NestedUser
		{
			internal static readonly UserConfiguration _Instance;
			static NestedUser()
			{
				_Instance = new UserConfiguration();
			}
			public NestedUser()
			{
			}
		}
		public static UserConfiguration User
		{
			get
			{
				return NestedUser._Instance;
			}
		}
		

		
		/// <summary>
		/// Root <user>\<DatenFolder>\Benutzer\<UserFolder>
		/// </summary>
		public Folder UserFolder
		{
			get
			{
				if (_UserFolder == null)
				{
					// A null result (no data-store folder, or no authenticated user) is not
					// cached, so the next read tries again.
					_UserFolder = pGetAndCreateUserFolder(UserMinister.CurrentUserIdentity.User);
				}
				return _UserFolder;
			}
		}
		public string UserFolderName
		{
			get
			{
				// Recomputed on every read from the current identity, unlike the cached
				// UserFolder.
				return pFormatUserFolder(UserMinister.CurrentUserIdentity.User);
			}
		}		

		private string pFormatUserFolder(User user)
		{
			// For example, Name "Demo" with Guid 00000000-0000-0000-0000-000000000001 gives "Demo
			// (00000000-0000-0000-0000-000000000001)".
			return string.Format("{0} ({1})", user.Name, user.Guid);
		}
		private Folder pGetAndCreateUserFolder(User user)
		{
			Folder userFolder;
			// Returns null and creates nothing before a data store is set up.
			if (ds.DSConfiguration.DSFolder == null)
			{
				{
                    return null;
				}
			}
			// The check is on the current identity, even when the folder is built for another
			// user, as GetOwnerFolder does.
			if (!UserMinister.CurrentUserIdentity.IsAuthenticated)
			{
				{
                    return null;
				}
			}
			// First ensures the shared Benutzer folder; here failure is judged by the out folder
			// being null.
			enFileFolderOperationSucceed result = ds.DSConfiguration.DSFolder.CreateSubFolders("Benutzer", out userFolder);
			if (userFolder == null)
			{
				{
					throw new UserConfigurationException("Der Benutzer-Ordner konnte nicht erstellt werden: " + FileFolderObject.GetDescriptionForFileFolderOperationSucceed(result));
				}
			}
			string userFolderName = pFormatUserFolder(user);
			Folder userFolderSub;
			result = userFolder.CreateSubFolders(userFolderName, out userFolderSub);
			// For the per-user subfolder the result code must be foNothing. Any other code throws
			// with the folder name attached, even if a folder came back.
			if (result != enFileFolderOperationSucceed.foNothing)
			{
				{
					throw new UserConfigurationException("Der Benutzer-Ordner konnte nicht erstellt werden: " + FileFolderObject.GetDescriptionForFileFolderOperationSucceed(result)) { AdditionalInformation = { { "UserFolderName", userFolderName } } };
				}
			}
			return userFolderSub;
		}

		public Folder OwnerFolder
		{
			get
			{
				if (_OwnerFolder == null)
				{
					// Built for UserMinister.Owner's user on the first read and kept afterwards.
					_OwnerFolder = GetOwnerFolder(UserMinister.Owner);
				}
				return _OwnerFolder;
			}
		}
		/// <summary>
		/// Root <user>\<DatenFolder>\Benutzer\<OwnerFolder>
		/// </summary>
		public Folder GetOwnerFolder(Anwender anwender)
		{
			return pGetAndCreateUserFolder(anwender.User);
		}
		public bool TypeIsInRole(Type typeToAuthorize)
		{
			return UserMinister.IsInRole(pJoinAuthorization(typeToAuthorize));
		}
		/// <summary>
		/// Wenn der User in einer der Rollen ist: set direkt oder Inheritance-Parent der Rolle: Set
		/// </summary>
		/// <param name="typeToAuthorize"></param>
		/// <returns></returns>
		private string pJoinAuthorization(Type typeToAuthorize)
		{
			JoinList<string> roles = new JoinList<string>();
			// GetInterface matches by simple name, so an interface called IAdministrator from any
			// namespace counts too.
			if (typeToAuthorize.GetInterface(typeof(IAdministrator).Name) != null)
			{
				roles.Add(typeof(Administrator).Name);
			}
			if (typeToAuthorize.GetInterface(typeof(IOwner).Name) != null)
			{
				roles.Add(typeof(Owner).Name);
			}
			if (typeToAuthorize.GetInterface(typeof(IOffice).Name) != null)
			{
				roles.Add(typeof(Office).Name);
			}
			if (typeToAuthorize.GetInterface(typeof(IAccountancy).Name) != null)
			{
				roles.Add(typeof(Accountancy).Name);
			}
			// A type implementing IOwner and IAccountancy yields "Owner|Accountancy", in the order
			// of the checks above. A type implementing none of them yields an empty string.
			return roles.Join("|");
		}
		/// <summary>
		/// the configuration of the current user
		/// </summary>
		private XMLConfigurationUser pCurrentUserConfiguration
		{
			get
			{
				if (_XMLConfigurationUser == null)
				{
					// Loaded from the current user's repository on first use; all later reads and
					// writes go to this same object.
					_XMLConfigurationUser = UserMinister.CurrentUserIdentity.User.Repository.OptionUserConfiguration;
				}
				return _XMLConfigurationUser;
			}
		}
		public string [] GetSettingByTopic(string topic, string setting)
		{
			return pCurrentUserConfiguration.GetSettingValues(topic, setting, null);
		}

        public void SetSettingByTopic(string topic, string setting, string[] values)
		{
			pCurrentUserConfiguration.SetSettingValues(topic, setting, values);
		}

	}
}
