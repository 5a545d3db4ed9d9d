/*
 * Abstracts the source of HID device configurations; HIDXmlGenerator accepts any implementation.
 */
using System.Collections.Generic;

namespace TalraLio.AldeTo.Configuration {
    public interface IHIDConfigWrapper {
        List<HIDConfig> GetHIDDevices();
    }
}
