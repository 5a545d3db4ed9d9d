/*
 * Translates foot pedal settings between layout field names and configuration keys, converting
 * values on the way. It covers the three pedal assignments, their three toggle flags and the
 * selected device. Two dictionaries hold the name pairs in each direction and reach KeyMapperBase
 * through the overridden properties. Toggles are stored as 0/1 integers but shown as booleans, and
 * pedal assignments are stored as integers.
 */
using System;
using System.Collections.Generic;
using TalraLio.Common.Devices;
using TalraLio.Common.Devices.Configuration;

namespace TalraLio.AldeTo.Configuration {
    public class HIDKeyMapper : KeyMapperBase {
        private const string ConfigurationLButtonToggle = "FP_LButton_Toggle";
        private const string ConfigurationTButtonToggle = "FP_TButton_Toggle";
        private const string ConfigurationRButtonToggle = "FP_RButton_Toggle";
        private const string ConfigurationSelectedDevice = "Selected_Device";
        private const string ConfigurationLButton = "FP_LButton";
        private const string ConfigurationTButton = "FP_TButton";
        private const string ConfigurationRButton = "FP_RButton";

        private const string LayoutLeftPedalSelection = "leftPedalSelection";
        private const string LayoutTopPedalSelection = "topPedalSelection";
        private const string LayoutRightPedalSelection = "rightPedalSelection";

        private const string LayoutToggleLeftPedal = "toggleLeftPedal";
        private const string LayoutToggleTopPedal = "toggleTopPedal";
        private const string LayoutToggleRightPedal = "toggleRightPedal";

        private const string LayoutDeviceSelection = "genericDeviceSelection";

        /// <summary>
        /// Layout name to configuration key; must stay the exact inverse of
        /// _configurationLayoutMappings, so a new setting needs an entry in both.
        /// </summary>
        private readonly IDictionary<string, string> _layoutConfigurationMappings =
            new Dictionary<string, string>() {
                {LayoutLeftPedalSelection, ConfigurationLButton},
                {LayoutTopPedalSelection, ConfigurationTButton},
                {LayoutRightPedalSelection, ConfigurationRButton},
                {LayoutToggleLeftPedal, ConfigurationLButtonToggle},
                {LayoutToggleTopPedal, ConfigurationTButtonToggle},
                {LayoutToggleRightPedal, ConfigurationRButtonToggle},
                {LayoutDeviceSelection, ConfigurationSelectedDevice}
            };

        private readonly IDictionary<string, string> _configurationLayoutMappings =
            new Dictionary<string, string>() {
                {ConfigurationLButton, LayoutLeftPedalSelection},
                {ConfigurationTButton, LayoutTopPedalSelection},
                {ConfigurationRButton, LayoutRightPedalSelection},
                {ConfigurationLButtonToggle, LayoutToggleLeftPedal},
                {ConfigurationTButtonToggle, LayoutToggleTopPedal},
                {ConfigurationRButtonToggle, LayoutToggleRightPedal},
                {ConfigurationSelectedDevice, LayoutDeviceSelection}
            };

        protected override IDictionary<string, string> ConfigurationLayoutMappings {
            get {
                return _configurationLayoutMappings;
            }
        }

        protected override IDictionary<string, string> LayoutConfigurationMappings {
            get {
                return _layoutConfigurationMappings;
            }
        }

        /// <summary>
        /// Toggle values are parsed as booleans and a failed parse leaves false, so "True" gives 1
        /// and "yes" gives 0. Pedal values are parsed as integers and a failed parse gives 0. Any
        /// other key, such as the selected device, passes through unchanged. A null value throws on
        /// ToString.
        /// </summary>
        protected override object ToConfigurationValue(string key, object value) {
            if (key == ConfigurationLButtonToggle || key == ConfigurationTButtonToggle || key == ConfigurationRButtonToggle) {
                bool boolValue;
                bool.TryParse(value.ToString(), out boolValue);
                return Convert.ToInt32(boolValue);
            }
            if (key == ConfigurationLButton || key == ConfigurationTButton || key == ConfigurationRButton) {
                int intValue;
                int.TryParse(value.ToString(), out intValue);
                return intValue;
            }
            return value;
        }

        /// <summary>
        /// Only toggles are converted back: "1" or any other nonzero integer gives true, while "0"
        /// or unparsable text gives 0 and so false. Pedal assignments return as stored.
        /// </summary>
        protected override object ToLayoutValue(string key, object value) {
            if (key == LayoutToggleLeftPedal || key == LayoutToggleTopPedal || key == LayoutToggleRightPedal) {
                int intValue;
                int.TryParse(value.ToString(), out intValue);
                return Convert.ToBoolean(intValue);
            }
            return value;
        }
    }
}
