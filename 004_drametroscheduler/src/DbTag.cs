using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
    /// <summary>Provides the adapter to the DB table "tag"</summary>
    public class DbTag : NonRevisionBase
    {
        /// <value>Local tag DB table field "creator_therapist_guid"</value>
        public const string CreatorTherapistGuidField = "creator_therapist_guid";

        /// <value>Local tag DB table field "text"</value>
        public const string TextField = "text";

        /// <value>Local tag DB table field "display_name"</value>
        public const string DisplayNameField = "display_name";

        /// <value>Local tag DB table field "color"</value>
        public const string ColorField = "color";

        /// <value>Local tag DB table field "is_private"</value>
        public const string IsPrivateField = "is_private";

        /// <value>Local tag DB table name "tag"</value>
        protected override string TableName { get { return "tag"; } }

        /// <value>Local tag table field list definition.</value>
        protected override IEnumerable<DataField> FieldList
        {
            get
            {
                // Color is kept as a long because integer fields are read as Int64 from the
                // database.
                return new[]
                    {
                        new DataField(CreatorTherapistGuidField, typeof(Guid)),
                        new DataField(TextField, typeof(string)),
                        new DataField(DisplayNameField, typeof(string)),
                        new DataField(ColorField, typeof(long)),
                        new DataField(IsPrivateField, typeof(bool)),
                    };
            }
        }

        /// <value>DRAMETRO tag creator therapist GUID</value>
        public virtual Guid CreatorTherapistGuid
        {
            get { return GetPropertyValue<Guid>(CreatorTherapistGuidField); }
            set { SetPropertyValue(CreatorTherapistGuidField, value); }
        }

        /// <value>DRAMETRO tag plain text</value>
        public virtual string Text
        {
            get { return GetPropertyValue<string>(TextField); }
            set { SetPropertyValue(TextField, value); }
        }

        /// <value>DRAMETRO tag display name</value>
        public virtual string DisplayName
        {
            get { return GetPropertyValue<string>(DisplayNameField); }
            set { SetPropertyValue(DisplayNameField, value); }
        }

        /// <value>DRAMETRO tag color</value>
        public virtual long Color
        {
            get { return GetPropertyValue<long>(ColorField); }
            set { SetPropertyValue(ColorField, value); }
        }

        /// <value>DRAMETRO tag is private</value>
        public virtual bool IsPrivate
        {
            get { return GetPropertyValue<bool>(IsPrivateField); }
            set { SetPropertyValue(IsPrivateField, value); }
        }

        /// <summary>Simple string representation</summary>
        /// <remarks>
        /// This string will be displayed in a debugger window for
        /// visual recognition purposes.
        /// </remarks>
        public override string ToString()
        {
            // The display name, not the plain text, identifies a tag in the debugger.
            return $"{base.ToString()}: {DisplayName}";
        }
    }
}
