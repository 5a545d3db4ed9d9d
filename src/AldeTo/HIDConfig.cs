/*
 * Describes known pedal models and loads them from two sources. One is the registry under
 * HKEY_LOCAL_MACHINE; the other is the devices list inside the control-specific XML, whose config
 * root holds devices/device elements and an optional selected element. ReadSelectedDeviceFromXml
 * and SetSelectedDeviceInXml read and rewrite that selected element's guid, handing the updated
 * XML back through the ref parameter. The registry and XML readers take their value, attribute and
 * tag names from HIDConstants.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;

namespace TalraLio.AldeTo
{
    /// <summary>
    /// One known pedal model: its identity, its USB ids and which report bits are its buttons.
    /// Models compare by DisplayName.
    /// </summary>
    public class HIDConfig : IComparable<HIDConfig>
    {
        public Guid Guid { get; set; }
        public string DisplayName { get; set; }
        public int VendorId { get; set; }
        public int ProductId { get; set; }
        public int OutputArrayElement { get; set; }
        public int LeftButton { get; set; }
        public int MiddleButton { get; set; }
        public int RightButton { get; set; }

        public int CompareTo(HIDConfig other)
        {
            // Culture-sensitive ordering used to sort models by name. A null DisplayName sorts
            // before any text, and a null other throws.
            return string.Compare(DisplayName, other.DisplayName, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Each subkey of HKEY_LOCAL_MACHINE\keyPath is one model, named by its GUID. A missing key
        /// gives an empty list.
        /// </summary>
        public static List<HIDConfig> ReadHIDDevicesFromRegistry(string keyPath)
        {
            List<HIDConfig> devices = new List<HIDConfig>();
            // OpenSubKey opens the key read-only and gives null when it does not exist, which is
            // checked below.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                if (key == null)
                {
                    return devices;
                }
                foreach (string name in key.GetSubKeyNames())
                {
                    using (RegistryKey device = key.OpenSubKey(name))
                    {
                        // A subkey name that is not a GUID makes new Guid throw, ending the whole
                        // read. Missing numeric values default to 0 through GetValue's second
                        // argument. DisplayName has no default, so it stays null when absent.
                        devices.Add(new HIDConfig
                        {
                            Guid = new Guid(name),
                            DisplayName = (string)device.GetValue(HIDConstants.DisplayAttrName),
                            VendorId = Convert.ToInt32(device.GetValue(HIDConstants.VendorAttrName, 0)),
                            ProductId = Convert.ToInt32(device.GetValue(HIDConstants.ProductAttrName, 0)),
                            OutputArrayElement = Convert.ToInt32(device.GetValue(HIDConstants.OutputArrayElementAttrName, 0)),
                            LeftButton = Convert.ToInt32(device.GetValue(HIDConstants.LeftButtonAttrName, 0)),
                            MiddleButton = Convert.ToInt32(device.GetValue(HIDConstants.MiddleButtonAttrName, 0)),
                            RightButton = Convert.ToInt32(device.GetValue(HIDConstants.RightButtonAttrName, 0))
                        });
                    }
                }
            }
            return devices;
        }

        public static List<HIDConfig> ReadHIDDevicesFromXml(string xml)
        {
            List<HIDConfig> devices = new List<HIDConfig>();
            // Null or empty XML gives an empty list without parsing; malformed XML makes LoadXml
            // throw.
            if (string.IsNullOrEmpty(xml))
            {
                return devices;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Only device elements under devices directly beneath a root named config are found;
            // any other root name gives no devices.
            foreach (XmlElement device in doc.SelectNodes("/config/" + HIDConstants.DevicesTagName + "/" + HIDConstants.DeviceTagName))
            {
                // A missing guid attribute reads as an empty string, which new Guid rejects.
                // Missing or non-numeric numbers read as 0 through ReadInt.
                devices.Add(new HIDConfig
                {
                    Guid = new Guid(device.GetAttribute(HIDConstants.GuidAttrName)),
                    DisplayName = device.GetAttribute(HIDConstants.DisplayAttrName),
                    VendorId = ReadInt(device, HIDConstants.VendorAttrName),
                    ProductId = ReadInt(device, HIDConstants.ProductAttrName),
                    OutputArrayElement = ReadInt(device, HIDConstants.OutputArrayElementAttrName),
                    LeftButton = ReadInt(device, HIDConstants.LeftButtonAttrName),
                    MiddleButton = ReadInt(device, HIDConstants.MiddleButtonAttrName),
                    RightButton = ReadInt(device, HIDConstants.RightButtonAttrName)
                });
            }
            return devices;
        }

        /// <summary>
        /// The guid of the selected element, or null when there is none.
        /// </summary>
        public static string ReadSelectedDeviceFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The indexer takes the first child element of that name directly under the root. A
            // selected element without a guid attribute gives an empty string, not null.
            XmlElement selected = doc.DocumentElement[HIDConstants.SelectedTagName];
            return selected == null ? null : selected.GetAttribute(HIDConstants.GuidAttrName);
        }

        /// <summary>
        /// Sets the guid of the selected element, adding what is missing; a null guid removes it.
        /// </summary>
        public static void SetSelectedDeviceInXml(ref string xml, string guid)
        {
            XmlDocument doc = new XmlDocument();
            // Empty input starts from a bare config root, so this also creates a document when
            // none exists.
            doc.LoadXml(string.IsNullOrEmpty(xml) ? "<config />" : xml);
            XmlElement selected = doc.DocumentElement[HIDConstants.SelectedTagName];
            if (guid == null)
            {
                if (selected != null)
                {
                    doc.DocumentElement.RemoveChild(selected);
                }
            }
            else
            {
                if (selected == null)
                {
                    // A new selected element is appended as the root's last child.
                    selected = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(HIDConstants.SelectedTagName));
                }
                selected.SetAttribute(HIDConstants.GuidAttrName, guid);
            }
            // The string is re-serialised and written back even when nothing changed.
            xml = doc.OuterXml;
        }

        private static int ReadInt(XmlElement element, string name)
        {
            int value;
            // TryParse leaves value at 0 when the attribute is missing or not a number, and that 0
            // is returned.
            int.TryParse(element.GetAttribute(name), out value);
            return value;
        }
    }
}
