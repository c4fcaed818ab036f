/*
 * Maps rows of the patient table. Each column name is declared once as a constant and paired with
 * its CLR type in FieldList. A typed property reads or writes that column through the base class's
 * GetPropertyValue and SetPropertyValue under the same name. The constants, the table name and the
 * field list must agree with the patient table's columns.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	public class DbPatient : RevisionBase
	{
		#region Constants
		/// <summary>
		/// Each constant is both the column name and the key its matching property uses, so the
		/// FieldList entry and the accessor stay tied to one string.
		/// </summary>
		public const String CreatorTherapistGuidField = "creator_therapist_guid";
		public const String NaturalPersonGuidField = "natural_person_guid";
		public const String FirstnameField = "firstname";
		public const String LastnameField = "lastname";
		public const String PhoneField = "phone";
		public const String EmailField = "email";
		#endregion

		protected override String TableName { get { return "patient"; } }

		protected override IEnumerable<DataField> FieldList
		{
			get
			{
				return new DataField[]
					{
						new DataField(CreatorTherapistGuidField, typeof(Guid)),
						new DataField(NaturalPersonGuidField, typeof(Guid)),
						new DataField(FirstnameField, typeof(String)),
						new DataField(LastnameField, typeof(String)),
						new DataField(PhoneField, typeof(String)),
						new DataField(EmailField, typeof(String)),
					};
			}
		}


		#region Properties
		public virtual Guid CreatorTherapistGuid
		{
			get { return GetPropertyValue<Guid>(CreatorTherapistGuidField); }
			set { SetPropertyValue(CreatorTherapistGuidField, value); }
		}

		public virtual Guid NaturalPersonGuid
		{
			get { return GetPropertyValue<Guid>(NaturalPersonGuidField); }
			set { SetPropertyValue(NaturalPersonGuidField, value); }
		}

		public virtual String FirstName
		{
			get { return GetPropertyValue<String>(FirstnameField); }
			set { SetPropertyValue(FirstnameField, value); }
		}

		public virtual String LastName
		{
			get { return GetPropertyValue<String>(LastnameField); }
			set { SetPropertyValue(LastnameField, value); }
		}

		public virtual String Phone
		{
			get { return GetPropertyValue<String>(PhoneField); }
			set { SetPropertyValue(PhoneField, value); }
		}

		public virtual String Email
		{
			get { return GetPropertyValue<String>(EmailField); }
			set { SetPropertyValue(EmailField, value); }
		}
		#endregion

		public override string ToString()
		{
			// Appends first and last name to the base text; a null name prints as empty in the
			// interpolated string.
			return $"{ base.ToString() }: {FirstName} {LastName}";
		}
	}
}
