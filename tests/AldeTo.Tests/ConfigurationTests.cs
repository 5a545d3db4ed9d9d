/*
 * Exercises HIDXmlGenerator, HIDKeyMapper, HIDConfig and HIDConfigWrapper through their public
 * methods. Tests using RegisteredDevice write a real key under HKEY_LOCAL_MACHINE, so they need
 * rights to write there and remove it on dispose. Expected pair lists are compared in order, so
 * they also fix the order in which GetValuesFromXml returns controls and then the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TalraLio.AldeTo;
using TalraLio.AldeTo.Configuration;
using Xunit;

namespace AldeTo.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void GetXmlFromValuesWritesRegistryDevicesAndLetsValuesWin()
        {
            using (RegisteredDevice registered = new RegisteredDevice())
            {
                HIDXmlGenerator generator = new HIDXmlGenerator();
                // The left toggle starts at 0 and must be overridden by values. The right toggle
                // exists only in this XML and must survive the merge.
                string currentXml = "<config><controls><control controlType=\"FP_LButton_Toggle\" value=\"0\" />"
                    + "<control controlType=\"FP_RButton_Toggle\" value=\"1\" /></controls></config>";
                Dictionary<string, object> values = new Dictionary<string, object>
                {
                    { "FP_LButton_Toggle", 1 }, { "Selected_Device", registered.Device.Guid }
                };

                string xml = generator.GetXmlFromValues(values, currentXml);

                // Values come back as strings in order: the merged controls first, then the
                // selection, with the guid compared in its ToString form.
                Assert.Equal(
                    new[] { Pair("FP_LButton_Toggle", "1"), Pair("FP_RButton_Toggle", "1"), Pair("Selected_Device", registered.Device.Guid.ToString()) },
                    generator.GetValuesFromXml(xml));
                // The registered model must also appear in the output's devices list with every
                // field intact, which shows the generator copies registry models into the XML.
                RegisteredDevice.AssertSameDevice(registered.Device, HIDConfig.ReadHIDDevicesFromXml(xml).Single(d => d.Guid == registered.Device.Guid));
            }
        }

        [Fact]
        public void GetValuesFromXmlReadsControlsAndSelection()
        {
            HIDXmlGenerator generator = new HIDXmlGenerator();
            string xml = "<config><controls><control controlType=\"FP_TButton_Toggle\" value=\"1\" /></controls>"
                + "<devices /><selected guid=\"ea8a60aa-06d9-41f9-844d-82c42f4bbee8\" /></config>";

            // The selected guid comes back under Selected_Device, and the test requires it to
            // equal HIDConstants.VEC_INFINITY. The empty devices element adds no pairs.
            Assert.Equal(
                new[] { Pair("FP_TButton_Toggle", "1"), Pair("Selected_Device", HIDConstants.VEC_INFINITY) },
                generator.GetValuesFromXml(xml));
            // Only the selection and the three toggle keys count as control-specific. Command keys
            // such as FP_LButton, and keys such as NewOnSend, do not.
            Assert.Equal(
                new[] { true, true, true, true, false, false },
                new[] { "Selected_Device", "FP_LButton_Toggle", "FP_TButton_Toggle", "FP_RButton_Toggle", "FP_LButton", "NewOnSend" }.Select(generator.IsControlSpecificInfoKey));
        }

        [Fact]
        public void GetValuesFromXmlGivesNothingForEmptyOrUnreadableXml()
        {
            HIDXmlGenerator generator = new HIDXmlGenerator();

            Assert.Empty(generator.GetValuesFromXml(""));
            // A document whose root is not config gives no pairs either, rather than an exception.
            Assert.Empty(generator.GetValuesFromXml("<settings />"));
        }

        [Fact]
        public void KeyMapperConvertsBetweenLayoutAndConfiguration()
        {
            HIDKeyMapper mapper = new HIDKeyMapper();

            // Layout keys are renamed and their values converted: "14" becomes the int 14, and
            // true and "False" become 1 and 0. The device selection passes through unchanged, and
            // the unknown key is dropped.
            IDictionary<string, object> configuration = mapper.ToConfiguration(new Dictionary<string, object>
            {
                { "leftPedalSelection", "14" }, { "toggleLeftPedal", true }, { "toggleTopPedal", "False" },
                { "genericDeviceSelection", HIDConstants.OLYMPUS_RS28 }, { "unknown", "x" }
            });
            // Going back, the int stays an int and "1"/"0" become booleans. NewOnSend has no
            // layout mapping, so it is dropped.
            IDictionary<string, object> layout = mapper.ToLayout(new Dictionary<string, object>
            {
                { "FP_RButton", 6 }, { "FP_LButton_Toggle", "1" }, { "FP_RButton_Toggle", "0" }, { "NewOnSend", "0" }
            });

            Assert.Equal(
                new Dictionary<string, object>
                {
                    { "FP_LButton", 14 }, { "FP_LButton_Toggle", 1 }, { "FP_TButton_Toggle", 0 }, { "Selected_Device", HIDConstants.OLYMPUS_RS28 }
                },
                configuration);
            Assert.Equal(
                new Dictionary<string, object> { { "rightPedalSelection", 6 }, { "toggleLeftPedal", true }, { "toggleRightPedal", false } },
                layout);
        }

        [Fact]
        public void HIDConfigWrapperListsRegisteredDevices()
        {
            using (RegisteredDevice registered = new RegisteredDevice())
            {
                // HIDConfigWrapper reads the registry key RegisteredDevice writes to, so the test
                // pedal must be among its devices.
                List<HIDConfig> devices = new HIDConfigWrapper().GetHIDDevices();

                RegisteredDevice.AssertSameDevice(registered.Device, devices.Single(d => d.Guid == registered.Device.Guid));
            }
        }

        [Fact]
        public void ReadHIDDevicesFromRegistryGivesEmptyListForMissingKey()
        {
            // A path that no test creates drives ReadHIDDevicesFromRegistry through its null-key
            // branch.
            Assert.Empty(HIDConfig.ReadHIDDevicesFromRegistry("SOFTWARE\\AldeTo.Tests\\Missing"));
        }

        [Fact]
        public void AssemblyCarriesBuildNumber()
        {
            // The attribute is found by type name and read by reflection, so the test needs no
            // reference to its type. Exactly one must exist, and its BuildNumber must be all
            // digits.
            Attribute attribute = typeof(HIDConfig).Assembly.GetCustomAttributes()
                .Single(a => a.GetType().Name == "AssemblyBuildNumberTypeAttribute");

            Assert.Matches("^[0-9]+$", (string)attribute.GetType().GetProperty("BuildNumber").GetValue(attribute));
        }

        private static KeyValuePair<string, object> Pair(string key, object value)
        {
            return new KeyValuePair<string, object>(key, value);
        }
    }
}
