/*
 * Builds and reads the device-specific configuration XML for HID pedals. GetXmlFromValues gathers
 * the toggle settings from a value dictionary, lists every device the wrapper reports, keeps
 * controls from the existing XML that the dictionary did not supply, and lets the XML processor
 * serialize the result. GetValuesFromXml goes the other way, returning each control's type and
 * value plus the selected device guid. The parameterless constructor uses the registry-backed
 * wrapper and the standard processor, and the other constructor accepts substitutes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TalraLio.Common.Devices.Configuration;

namespace TalraLio.AldeTo.Configuration {
    public class HIDXmlGenerator : IConfigurationXmlGenerator {
        private readonly IHIDConfigWrapper _configWrapper;
        private readonly IConfigurationXmlProcessor _xmlProcessor;

        public HIDXmlGenerator() : this(new ConfigurationXmlProcessor(), new HIDConfigWrapper()) {
        }

        public HIDXmlGenerator(IConfigurationXmlProcessor xmlProcessor, IHIDConfigWrapper configWrapper) {
            _configWrapper = configWrapper;
            _xmlProcessor = xmlProcessor;
        }

        /// <summary>
        /// Values in the dictionary win over currentXml. For example, if values holds
        /// FP_LButton_Toggle=1 and the XML holds FP_LButton_Toggle=0 and a control X, the output
        /// keeps 1 and also carries X. The device list always comes from the wrapper and never from
        /// currentXml.
        /// </summary>
        public string GetXmlFromValues(IDictionary<string, object> values, string currentXml) {
            var configControls = new List<configControl>();
            var configDevices = new List<configDevice>();

            AddConfigControl("FP_LButton_Toggle", values, configControls);
            AddConfigControl("FP_TButton_Toggle", values, configControls);
            AddConfigControl("FP_RButton_Toggle", values, configControls);

            var selected = GetSelectedDevice(values);

            foreach (var hidDevice in _configWrapper.GetHIDDevices()) {
                AddDevice(hidDevice, configDevices);
            }
            // An empty string skips parsing, so only the supplied values and the devices are
            // written.
            if (currentXml.Length > 0) {
                AddMissingFields(currentXml, configControls);
            }

            var config = new config {
                controls = configControls.ToArray(),
                devices = configDevices.ToArray()
            };

            // When no Selected_Device key is present, config.selected keeps whatever the new
            // config object starts with.
            if (selected != null) {
                config.selected = selected;
            }
            return _xmlProcessor.GetConfigXml(config);
        }

        /// <summary>
        /// An empty string, or a document the processor cannot turn into a config, yields an empty
        /// list. The selected device comes back under the same Selected_Device key that
        /// GetXmlFromValues reads.
        /// </summary>
        public List<KeyValuePair<string, object>> GetValuesFromXml(string xml) {
            var values = new List<KeyValuePair<string, object>>();

            if (xml.Length > 0) {
                using (var sr = new StringReader(xml)) {
                    var config = _xmlProcessor.GetConfigObject(sr);
                    if (config != null) {
                        foreach (var configControl in config.controls) {
                            values.Add(new KeyValuePair<string, object>(configControl.controlType, configControl.value));
                        }
                        if (config.selected != null) {
                            values.Add(new KeyValuePair<string, object>("Selected_Device", config.selected.guid));
                        }
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Pedal button assignments are not among these keys; only the selected device and the
        /// three toggles live in this XML.
        /// </summary>
        public bool IsControlSpecificInfoKey(string key) {
            return key == "Selected_Device" ||
                key == "FP_LButton_Toggle" ||
                key == "FP_TButton_Toggle" ||
                key == "FP_RButton_Toggle";
        }

        private configSelected GetSelectedDevice(IDictionary<string, object> values) {
            if (values.ContainsKey("Selected_Device")) {
                return new configSelected {guid = values["Selected_Device"].ToString()};
            }
            return null;
        }

        /// <summary>
        /// Each numeric field has its Specified flag set, so the value counts as present even when
        /// it is zero.
        /// </summary>
        private void AddDevice(HIDConfig hidDevice, List<configDevice> configDevices) {
            configDevices.Add(new configDevice {
                displayName = hidDevice.DisplayName,
                guid = hidDevice.Guid.ToString(),
                vendorId = hidDevice.VendorId,
                vendorIdSpecified = true,
                productId =  hidDevice.ProductId,
                productIdSpecified = true,
                outputArrayElement = hidDevice.OutputArrayElement,
                outputArrayElementSpecified = true,
                leftButton = hidDevice.LeftButton,
                leftButtonSpecified = true,
                rightButton = hidDevice.RightButton,
                rightButtonSpecified = true,
                middleButton = hidDevice.MiddleButton,
                middleButtonSpecified = true
            });
        }

        /// <summary>
        /// Controls are matched by controlType, and an existing entry is copied only when no
        /// control of that type was already collected.
        /// </summary>
        private void AddMissingFields(string currentXml, List<configControl> configControls) {
            using (var sr = new StringReader(currentXml)) {
                var config = _xmlProcessor.GetConfigObject(sr);
                if (config != null) {
                    foreach (configControl configControl in config.controls) {
                        if (!configControls.Exists(x => x.controlType == configControl.controlType)) {
                            configControls.Add(configControl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A missing key adds nothing, and the value is stored as its ToString text, e.g. an int 1
        /// becomes "1".
        /// </summary>
        private static void AddConfigControl(string key, IDictionary<string, object> values, List<configControl> configControls) {
            if (values.ContainsKey(key)) {
                configControls.Add(new configControl {
                    controlType = key,
                    value = values[key].ToString()
                });
            }
        }
    }
}
