/*
 * Supplies the HID device list by having HIDConfig read the configurations under one fixed
 * registry path.
 */
using System.Collections.Generic;

namespace TalraLio.AldeTo.Configuration {
    public class HIDConfigWrapper: IHIDConfigWrapper {
        public List<HIDConfig> GetHIDDevices() {
            return HIDConfig.ReadHIDDevicesFromRegistry("SOFTWARE\\TalraLio\\DictationDevices\\Control\\1\\Generic\\HID Control Device");
        }
    }
}
