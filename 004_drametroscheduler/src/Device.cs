/*
 * Registers hardware devices by a device GUID, updating the stored hardware name when the device
 * is seen again.
 */
using System;
using System.Linq;

namespace drametro.scheduler {
    public class Device : DbDevice {
        public Device() : base() {
        }

        public Device(string hardwareName, Guid deviceGuid) : this() {
            HardwareName = hardwareName;
            DeviceGuid = deviceGuid;
        }

        public static Device SelectByDeviceGuid(Guid deviceGuid) => Select<Device>($"t.{DeviceGuidField} = ?", deviceGuid).FirstOrDefault();

        /// <summary>
        /// Looks up by DeviceGuid, creates the device or renames it, and saves in both cases.
        /// </summary>
        public static Device UpdateOrInsert(Guid deviceGuid, string hardwareName) {
            var device = SelectByDeviceGuid(deviceGuid);
            if (device == null) {
                device = new Device(hardwareName, deviceGuid);
            } else {
                device.HardwareName = hardwareName;
            }
            device.Save();
            return device;
        }
    }
}
