// Stand-in for the maker's TalraLio.Common.Devices library: reading and writing a control's value in
// the control-specific XML, and the base of the layout/configuration key mappers.
using System;
using System.Collections.Generic;
using System.Xml;

namespace TalraLio.Common.Devices {
    /// <summary>
    /// Reads and writes the control elements of the control-specific XML. A value is stored as "1"
    /// or "0".
    /// </summary>
    public static class DriverConfigHelper {
        public static bool ReadControlConfigFromXml(string xml, string controlType) {
            if (string.IsNullOrEmpty(xml)) {
                return false;
            }
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var control = FindControl(doc, controlType);
            int value;
            return control != null && int.TryParse(control.GetAttribute("value"), out value) && value != 0;
        }

        public static void SetControlConfigInXml(ref string xml, string controlType, bool value) {
            var doc = new XmlDocument();
            doc.LoadXml(string.IsNullOrEmpty(xml) ? "<config />" : xml);
            var control = FindControl(doc, controlType);
            if (control == null) {
                var controls = doc.DocumentElement["controls"] ?? doc.DocumentElement.AppendChild(doc.CreateElement("controls"));
                control = (XmlElement)controls.AppendChild(doc.CreateElement("control"));
                control.SetAttribute("controlType", controlType);
            }
            control.SetAttribute("value", value ? "1" : "0");
            xml = doc.OuterXml;
        }

        private static XmlElement FindControl(XmlDocument doc, string controlType) {
            foreach (XmlElement control in doc.GetElementsByTagName("control")) {
                if (control.GetAttribute("controlType") == controlType) {
                    return control;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Maps values between the settings layout and the configuration, key by key. Keys with no
    /// mapping are left out.
    /// </summary>
    public abstract class KeyMapperBase {
        protected abstract IDictionary<string, string> ConfigurationLayoutMappings { get; }

        protected abstract IDictionary<string, string> LayoutConfigurationMappings { get; }

        protected abstract object ToConfigurationValue(string key, object value);

        protected abstract object ToLayoutValue(string key, object value);

        public IDictionary<string, object> ToConfiguration(IEnumerable<KeyValuePair<string, object>> layoutValues) {
            return Map(layoutValues, LayoutConfigurationMappings, ToConfigurationValue);
        }

        public IDictionary<string, object> ToLayout(IEnumerable<KeyValuePair<string, object>> configurationValues) {
            return Map(configurationValues, ConfigurationLayoutMappings, ToLayoutValue);
        }

        private static IDictionary<string, object> Map(IEnumerable<KeyValuePair<string, object>> values, IDictionary<string, string> mappings, Func<string, object, object> convert) {
            var mapped = new Dictionary<string, object>();
            foreach (var pair in values) {
                string mappedKey;
                if (mappings.TryGetValue(pair.Key, out mappedKey)) {
                    mapped[mappedKey] = convert(mappedKey, pair.Value);
                }
            }
            return mapped;
        }
    }
}
