/*
 * Declares the stored shape of a permission record: its table name, three column names with their
 * types, and typed properties that read and write those columns through the base class's keyed
 * property accessors. DataField pairs a column name with a CLR type so that such column lists can
 * be declared. Permission builds its lookups and access rules on top of these properties.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	/// <summary>
	/// Pairs a column name with the CLR type used to declare that column in FieldList.
	/// </summary>
	public struct DataField
	{
		public string Name { get; private set; }
		public Type Type { get; private set; }

		public DataField(string name, Type type)
		{
			Name = name;
			Type = type;
		}
	}

	#region Permission

	public class DbPermission : RevisionBase
	{
		public const string GrantedByTherapistGuidField = "granted_by_therapist_guid";
		public const string GrantedToUserGuidField = "granted_to_user_guid";
		public const string PermissionTypeField = "permission_type";

		#region Properties

		public virtual Guid GrantedByTherapistGuid
		{
			get => GetPropertyValue<Guid>(GrantedByTherapistGuidField);
			set => SetPropertyValue(GrantedByTherapistGuidField, value);
		}

		public virtual Guid GrantedToUserGuid
		{
			get => GetPropertyValue<Guid>(GrantedToUserGuidField);
			set => SetPropertyValue(GrantedToUserGuidField, value);
		}

		public virtual PermissionType PermissionType
		{
			// The enum is kept as its int value under the permission_type key and is cast back on
			// read.
			get => (PermissionType)GetPropertyValue<int>(PermissionTypeField);
			set => SetPropertyValue(PermissionTypeField, (int)value);
		}

		#endregion
		#region Base DAL implementation

		protected override string TableName => "permission";

		protected override IEnumerable<DataField> FieldList =>
			new[] {
				new DataField(GrantedByTherapistGuidField, typeof(Guid)),
				new DataField(GrantedToUserGuidField, typeof(Guid)),
				new DataField(PermissionTypeField, typeof(long))
			};

		#endregion
		#region Overridden methods

		public override string ToString()
		{
			return $"{base.ToString()}: Granted by: {GrantedByTherapistGuid} Granted to: {GrantedToUserGuid} Permission type: {PermissionType}";
		}

		#endregion
	}

	#endregion
}
