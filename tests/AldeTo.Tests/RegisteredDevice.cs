/*
 * Creates a pedal model with a fresh GUID, writes it under the registry key that HIDConfigWrapper
 * reads, and deletes that subkey tree on Dispose. The value names are spelled out here and must
 * equal the HIDConstants names the readers use, or the round-trip tests fail. A new GUID per
 * instance keeps tests from clashing with each other or with other models under the key.
 */
using System;
using Microsoft.Win32;
using TalraLio.AldeTo;

namespace AldeTo.Tests
{
    /// <summary>
    /// A pedal model of the test's own, registered under HIDConfigWrapper's key until disposed.
    /// </summary>
    internal sealed class RegisteredDevice : IDisposable
    {
        /// <summary>
        /// Ends in a backslash so the GUID can be appended directly to form the model's subkey.
        /// </summary>
        private const string KeyPath = "SOFTWARE\\TalraLio\\DictationDevices\\Control\\1\\Generic\\HID Control Device\\";

        public readonly HIDConfig Device = new HIDConfig
        {
            Guid = Guid.NewGuid(), DisplayName = "Test pedal", VendorId = 1523, ProductId = 255,
            OutputArrayElement = 1, LeftButton = 1, MiddleButton = 2, RightButton = 4
        };

        public RegisteredDevice()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath + Device.Guid))
            {
                key.SetValue("displayName", Device.DisplayName);
                // Numbers are stored as DWORDs, which Convert.ToInt32 reads back as ints.
                key.SetValue("vendorId", Device.VendorId, RegistryValueKind.DWord);
                key.SetValue("productId", Device.ProductId, RegistryValueKind.DWord);
                key.SetValue("outputArrayElement", Device.OutputArrayElement, RegistryValueKind.DWord);
                key.SetValue("leftButton", Device.LeftButton, RegistryValueKind.DWord);
                key.SetValue("middleButton", Device.MiddleButton, RegistryValueKind.DWord);
                key.SetValue("rightButton", Device.RightButton, RegistryValueKind.DWord);
            }
        }

        public static void AssertSameDevice(HIDConfig expected, HIDConfig actual)
        {
            // All eight properties are compared as one array, so a failure shows every field side
            // by side.
            Xunit.Assert.Equal(
                new object[] { expected.Guid, expected.DisplayName, expected.VendorId, expected.ProductId, expected.OutputArrayElement, expected.LeftButton, expected.MiddleButton, expected.RightButton },
                new object[] { actual.Guid, actual.DisplayName, actual.VendorId, actual.ProductId, actual.OutputArrayElement, actual.LeftButton, actual.MiddleButton, actual.RightButton });
        }

        public void Dispose()
        {
            // Removes the model's subkey and everything under it; parent keys made by CreateSubKey
            // stay behind.
            Registry.LocalMachine.DeleteSubKeyTree(KeyPath + Device.Guid);
        }
    }
}
