/*
 * Drives FootpedalControl without showing it. Configuration builds a record with three commands,
 * three toggles and two devices listed in reverse name order; SetConfiguration loads it into the
 * page. Controls found by name are then read or changed, and GetConfiguration writes them back.
 * The assertions fix the command list, device sorting by name, which toggles and selection are
 * saved, and that a selected guid absent from the devices list is not kept.
 */
using System.Linq;
using System.Windows.Forms;
using TalraLio.AldeTo;
using TalraLio.Common.Devices;
using TalraLio.Interop2;
using Xunit;

namespace AldeTo.Tests
{
    public class FootpedalControlTests
    {
        /// <summary>
        /// Zulu is listed and selected first, so sorting rather than document order must put Alpha
        /// first in the device combo.
        /// </summary>
        private const string Zulu = "83e3a188-9530-447e-9cb2-22ad13b57520";
        private const string Alpha = "4316c600-6492-43eb-bf83-1336a511e9e0";

        private static CONFIGURATION_DATA Configuration()
        {
            return new CONFIGURATION_DATA
            {
                FP_LButton = (int)EMciCtrlCommands.FFWD_PRESSED,
                FP_TButton = (int)EMciCtrlCommands.FRWD_PRESSED,
                FP_RButton = (int)EMciCtrlCommands.RECORD_PRESSED,
                ControlDeviceSpecificInfo = "<config><controls><control controlType=\"FP_LButton_Toggle\" value=\"1\" />"
                    + "<control controlType=\"FP_TButton_Toggle\" value=\"0\" /><control controlType=\"FP_RButton_Toggle\" value=\"1\" />"
                    + "</controls><devices><device guid=\"" + Zulu + "\" displayName=\"Zulu\" /><device guid=\"" + Alpha + "\" displayName=\"Alpha\" />"
                    + "</devices><selected guid=\"" + Zulu + "\" /></config>"
            };
        }

        private static T Find<T>(Control page, string name) where T : Control
        {
            // Searches all nested controls; Single fails the test if the name is missing or
            // appears more than once.
            return (T)page.Controls.Find(name, true).Single();
        }

        private static string[] Texts(ComboBox combo)
        {
            // GetItemText gives the text the combo shows for each item, whatever the item's type.
            return combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
        }

        [Fact]
        public void SetConfigurationShowsCommandsTogglesAndSortedDevices()
        {
            using (FootpedalControl page = new FootpedalControl())
            {
                CONFIGURATION_DATA config = Configuration();

                page.SetConfiguration(ref config);

                // The command list has four entries, and the first, Play, is not one of the
                // configured commands.
                Assert.Equal(new[] { "Play", "Fast forward", "Rewind", "Record" }, Texts(Find<ComboBox>(page, "leftComboBox")));
                Assert.Equal(
                    new[] { "Fast forward", "Rewind", "Record" },
                    new[] { "leftComboBox", "middleComboBox", "rightComboBox" }.Select(name => Find<ComboBox>(page, name).Text));
                Assert.Equal(
                    new[] { true, false, true },
                    new[] { "checkBoxToggleLeft", "checkBoxToggleMiddle", "checkBoxToggleRight" }.Select(name => Find<CheckBox>(page, name).Checked));
                // Devices appear sorted by name, while the shown selection still follows the
                // selected guid.
                Assert.Equal(new[] { "Alpha", "Zulu" }, Texts(Find<ComboBox>(page, "genericDevComboBox")));
                Assert.Equal("Zulu", Find<ComboBox>(page, "genericDevComboBox").Text);
            }
        }

        [Fact]
        public void GetConfigurationWritesCommandsTogglesAndSelectedDevice()
        {
            using (FootpedalControl page = new FootpedalControl())
            {
                CONFIGURATION_DATA config = Configuration();
                page.SetConfiguration(ref config);
                // Index 0 picks the first entry of each list: Play for the middle pedal and, after
                // sorting, Alpha for the device.
                Find<ComboBox>(page, "middleComboBox").SelectedIndex = 0;
                Find<CheckBox>(page, "checkBoxToggleLeft").Checked = false;
                Find<ComboBox>(page, "genericDevComboBox").SelectedIndex = 0;

                page.GetConfiguration(ref config);

                // Left and right are unchanged, so their numbers are those of the commands set in
                // Configuration; the middle one is now Play's number.
                Assert.Equal(new[] { 14, 4, 6 }, new[] { config.FP_LButton, config.FP_TButton, config.FP_RButton });
                Assert.Equal(
                    new[] { false, false, true },
                    new[] { "FP_LButton_Toggle", "FP_TButton_Toggle", "FP_RButton_Toggle" }.Select(type => DriverConfigHelper.ReadControlConfigFromXml(config.ControlDeviceSpecificInfo, type)));
                // The saved XML also gains NewOnSend and NewFromDevice controls set to 0, which
                // the input lacked. The exact attribute text and order are asserted.
                Assert.Contains("<control controlType=\"NewOnSend\" value=\"0\" />", config.ControlDeviceSpecificInfo);
                Assert.Contains("<control controlType=\"NewFromDevice\" value=\"0\" />", config.ControlDeviceSpecificInfo);
                Assert.Equal(Alpha, HIDConfig.ReadSelectedDeviceFromXml(config.ControlDeviceSpecificInfo));
            }
        }

        [Fact]
        public void SelectionOfUnlistedDeviceIsNotSaved()
        {
            using (FootpedalControl page = new FootpedalControl())
            {
                // No devices element lists this guid, and the test requires that saving then drops
                // the selected element altogether.
                CONFIGURATION_DATA config = new CONFIGURATION_DATA { ControlDeviceSpecificInfo = "<config><selected guid=\"" + Zulu + "\" /></config>" };
                page.SetConfiguration(ref config);

                page.GetConfiguration(ref config);

                Assert.Null(HIDConfig.ReadSelectedDeviceFromXml(config.ControlDeviceSpecificInfo));
            }
        }
    }
}
