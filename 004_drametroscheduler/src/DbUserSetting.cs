/*
 * Maps the user_setting row of one calendar user. UserGuid names the user, and Repository holds
 * all of that user's options as one text; both are read and written through GetPropertyValue and
 * SetPropertyValue. The class derives from NonRevisionBase rather than RevisionBase.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	/// <summary>
	/// Settings row of one calendar user: the option repository as one text (see UserSetting).
	/// </summary>
	public class DbUserSetting : NonRevisionBase
	{
		#region Constants
		public const String UserGuidField = "user_guid";
		public const String RepositoryField = "repository";
		#endregion

		protected override String TableName { get { return "user_setting"; } }
		protected override IEnumerable<DataField> FieldList
		{
			get
			{
				return new DataField[] {
						new DataField(UserGuidField, typeof(Guid)),
						new DataField(RepositoryField, typeof(String)),
					};
			}
		}


		#region Properties
		public virtual Guid UserGuid
		{
			get { return GetPropertyValue<Guid>(UserGuidField); }
			set { SetPropertyValue(UserGuidField, value); }
		}

		/// <summary>
		/// Each write replaces the whole text; no single option is changed in place here.
		/// </summary>
		public virtual String Repository
		{
			get { return GetPropertyValue<String>(RepositoryField); }
			set { SetPropertyValue(RepositoryField, value); }
		}
		#endregion
	}
}
