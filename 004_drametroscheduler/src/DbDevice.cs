using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
    /// <summary>Provides the adapter to the DB table "device".</summary>
    public class DbDevice : NonRevisionBase
    {
        /// <value>Local device DB table field "hardware_name"</value>
        public const string HardwareNameField = "hardware_name";

        /// <value>Local device DB table field "device_guid"</value>
        public const string DeviceGuidField = "device_guid";

        /// <value>Local device DB table name "device"</value>
        protected override string TableName { get { return "device"; } }

        /// <value>Local device table field list definition.</value>
        protected override IEnumerable<DataField> FieldList
        {
            // A new array is built on every access, so callers may not keep changes to it.
            get
            {
                return new[]
                    {
                        new DataField(HardwareNameField, typeof(string)),
                        new DataField(DeviceGuidField, typeof(Guid)),
                    };
            }
        }

        /// <value>Local DRAMETRO device hardware name</value>
        public virtual string HardwareName
        {
            get { return GetPropertyValue<string>(HardwareNameField); }
            set { SetPropertyValue(HardwareNameField, value); }
        }

        /// <value>DRAMETRO device GUID</value>
        public virtual Guid DeviceGuid
        {
            get { return GetPropertyValue<Guid>(DeviceGuidField); }
            set { SetPropertyValue(DeviceGuidField, value); }
        }

        /// <summary>Simple string representation</summary>
        /// <remarks>
        /// This string will be displayed in a debugger window for
        /// visual recognition purposes.
        /// </remarks>
        public override string ToString()
        {
            // Example output: "device[<id>]: <hardware name>", depending on the base
            // representation.
            return $"{base.ToString()}: {HardwareName}";
        }
    }
}
