/*
 * A Windows Forms control for editing foot pedal settings. Each of three pedals gets a command
 * from a drop-down and a toggle checkbox, and a generic HID device is chosen from a list.
 * SetConfiguration loads a CONFIGURATION_DATA into the controls, reading the toggles, the device
 * list and the selected device from its device-specific XML. GetConfiguration writes the choices
 * back into the integer fields and that XML. The constructor fixes the UI culture before building
 * the controls so that their resources load localized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using TalraLio.GalveVex;
using TalraLio.Interop2;
using TalraLio.Common.Devices;
using TalraLio.AldeTo.Properties;

namespace TalraLio.AldeTo
{
    public class FootpedalControl : UserControl
    {
        private IContainer components;
        public GroupBox footpedalGroupBox;
        private Label leftPedalLabel;
        private Label middlePedalLabel;
        private Label rightPedalLabel;
        private ComboBox leftComboBox;
        private ComboBox middleComboBox;
        private ComboBox rightComboBox;
        private ComboBox genericDevComboBox;
        private Label genericDeviceLabel;
        private CheckBox checkBoxToggleRight;
        private CheckBox checkBoxToggleMiddle;
        private CheckBox checkBoxToggleLeft;

        public FootpedalControl()
        {
            // The culture must be set before InitializeComponent, because ApplyResources and the
            // display texts below read resources in the current UI culture; this also changes the
            // calling thread's UI culture.
            Properties.Resources.Culture = Localisation.GetConfiguredCulture();
            Thread.CurrentThread.CurrentUICulture = Properties.Resources.Culture;
            InitializeComponent();
            ComboBoxMapping playMapping = new ComboBoxMapping(EMciCtrlCommands.PLAY_PRESSED, Properties.Resources.PLAY);
            ComboBoxMapping fwdMapping = new ComboBoxMapping(EMciCtrlCommands.FFWD_PRESSED, Properties.Resources.FFWD);
            ComboBoxMapping bwdMapping = new ComboBoxMapping(EMciCtrlCommands.FRWD_PRESSED, Properties.Resources.FRWD);
            ComboBoxMapping recordMapping = new ComboBoxMapping(EMciCtrlCommands.RECORD_PRESSED, Properties.Resources.REC);
            // Each combo gets its own list instance: binding all three to one list would share one
            // currency position, so changing one pedal would move the others.
            SetComboBoxMapping(leftComboBox, new List<ComboBoxMapping> {playMapping, fwdMapping, bwdMapping, recordMapping });
            SetComboBoxMapping(middleComboBox, new List<ComboBoxMapping> { playMapping, fwdMapping, bwdMapping, recordMapping });
            SetComboBoxMapping(rightComboBox, new List<ComboBoxMapping> { playMapping, fwdMapping, bwdMapping, recordMapping });
        }

        /// <summary>
        /// The "Display" and "Value" strings name ComboBoxMapping's properties, so SelectedValue
        /// returns the mapping's Value object, a command enum or a device guid string.
        /// </summary>
        private void SetComboBoxMapping(ComboBox combo, IList map)
        {
            combo.DataSource = map;
            combo.DisplayMember = "Display";
            combo.ValueMember = "Value";
        }

        /// <summary>
        /// Pedal integers are cast to the enum to match the item values, e.g. FP_LButton 4 becomes
        /// PLAY_PRESSED and selects the Play entry.
        /// </summary>
        public void SetConfiguration(ref CONFIGURATION_DATA config)
        {
            checkBoxToggleLeft.Checked = DriverConfigHelper.ReadControlConfigFromXml(config.ControlDeviceSpecificInfo, HIDConstants.ControlType_FP_LB_Toggle);
            checkBoxToggleMiddle.Checked = DriverConfigHelper.ReadControlConfigFromXml(config.ControlDeviceSpecificInfo, HIDConstants.ControlType_FP_TB_Toggle);
            checkBoxToggleRight.Checked = DriverConfigHelper.ReadControlConfigFromXml(config.ControlDeviceSpecificInfo, HIDConstants.ControlType_FP_RB_Toggle);
            leftComboBox.SelectedValue = (EMciCtrlCommands)config.FP_LButton;
            middleComboBox.SelectedValue = (EMciCtrlCommands)config.FP_TButton;
            rightComboBox.SelectedValue = (EMciCtrlCommands)config.FP_RButton;
            string selectedDevice = HIDConfig.ReadSelectedDeviceFromXml(config.ControlDeviceSpecificInfo);
            List<HIDConfig> hidDevices = HIDConfig.ReadHIDDevicesFromXml(config.ControlDeviceSpecificInfo);
            // Devices are sorted by HIDConfig's own ordering and keyed by their guid string, so
            // the selected-device string read from the XML can select the matching entry.
            hidDevices.Sort();
            List<ComboBoxMapping> deviceMappings = new List<ComboBoxMapping>();
            foreach (HIDConfig hidDevice in hidDevices)
            {
                deviceMappings.Add(new ComboBoxMapping(hidDevice.Guid.ToString(), hidDevice.DisplayName));
            }
            SetComboBoxMapping(genericDevComboBox, deviceMappings);
            genericDevComboBox.SelectedValue = selectedDevice;
        }

        /// <summary>
        /// Commands are stored as integers, e.g. FFWD_PRESSED becomes 14, and Convert.ToInt32 of a
        /// null selection gives 0. The two "new" control flags are reset to false on every save.
        /// </summary>
        public void GetConfiguration(ref CONFIGURATION_DATA config)
        {
            config.FP_LButton = Convert.ToInt32(leftComboBox.SelectedValue);
            config.FP_TButton = Convert.ToInt32(middleComboBox.SelectedValue);
            config.FP_RButton = Convert.ToInt32(rightComboBox.SelectedValue);
            DriverConfigHelper.SetControlConfigInXml(ref config.ControlDeviceSpecificInfo, HIDConstants.ControlType_NewOnSend, false);
            DriverConfigHelper.SetControlConfigInXml(ref config.ControlDeviceSpecificInfo, HIDConstants.ControlType_NewFromDevice, false);
            DriverConfigHelper.SetControlConfigInXml(ref config.ControlDeviceSpecificInfo, HIDConstants.ControlType_FP_LB_Toggle, checkBoxToggleLeft.Checked);
            DriverConfigHelper.SetControlConfigInXml(ref config.ControlDeviceSpecificInfo, HIDConstants.ControlType_FP_TB_Toggle, checkBoxToggleMiddle.Checked);
            DriverConfigHelper.SetControlConfigInXml(ref config.ControlDeviceSpecificInfo, HIDConstants.ControlType_FP_RB_Toggle, checkBoxToggleRight.Checked);
            // The value is cast to string; with no device selected it is null.
            HIDConfig.SetSelectedDeviceInXml(ref config.ControlDeviceSpecificInfo, (string)genericDevComboBox.SelectedValue);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: properties come from this control's resource file, and layout stays
        /// suspended until every child is added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FootpedalControl));
            Label labelToggle = new Label();
            middleComboBox = new ComboBox();
            leftPedalLabel = new Label();
            leftComboBox = new ComboBox();
            middlePedalLabel = new Label();
            rightPedalLabel = new Label();
            footpedalGroupBox = new GroupBox();
            checkBoxToggleLeft = new CheckBox();
            checkBoxToggleMiddle = new CheckBox();
            checkBoxToggleRight = new CheckBox();
            genericDeviceLabel = new Label();
            genericDevComboBox = new ComboBox();
            rightComboBox = new ComboBox();
            footpedalGroupBox.SuspendLayout();
            SuspendLayout();
            //
            // labelToggle
            //
            resources.ApplyResources(labelToggle, "labelToggle");
            labelToggle.Name = "labelToggle";
            //
            // middleComboBox
            //
            middleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            middleComboBox.FormattingEnabled = true;
            resources.ApplyResources(middleComboBox, "middleComboBox");
            middleComboBox.Name = "middleComboBox";
            //
            // leftPedalLabel
            //
            resources.ApplyResources(leftPedalLabel, "leftPedalLabel");
            leftPedalLabel.Name = "leftPedalLabel";
            //
            // leftComboBox
            //
            leftComboBox.CausesValidation = false;
            leftComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(leftComboBox, "leftComboBox");
            leftComboBox.Name = "leftComboBox";
            //
            // middlePedalLabel
            //
            resources.ApplyResources(middlePedalLabel, "middlePedalLabel");
            middlePedalLabel.Name = "middlePedalLabel";
            //
            // rightPedalLabel
            //
            resources.ApplyResources(rightPedalLabel, "rightPedalLabel");
            rightPedalLabel.Name = "rightPedalLabel";
            //
            // footpedalGroupBox
            //
            footpedalGroupBox.CausesValidation = false;
            footpedalGroupBox.Controls.Add(labelToggle);
            footpedalGroupBox.Controls.Add(checkBoxToggleLeft);
            footpedalGroupBox.Controls.Add(checkBoxToggleMiddle);
            footpedalGroupBox.Controls.Add(checkBoxToggleRight);
            footpedalGroupBox.Controls.Add(genericDeviceLabel);
            footpedalGroupBox.Controls.Add(genericDevComboBox);
            footpedalGroupBox.Controls.Add(rightPedalLabel);
            footpedalGroupBox.Controls.Add(rightComboBox);
            footpedalGroupBox.Controls.Add(middlePedalLabel);
            footpedalGroupBox.Controls.Add(middleComboBox);
            footpedalGroupBox.Controls.Add(leftPedalLabel);
            footpedalGroupBox.Controls.Add(leftComboBox);
            resources.ApplyResources(footpedalGroupBox, "footpedalGroupBox");
            footpedalGroupBox.Name = "footpedalGroupBox";
            footpedalGroupBox.TabStop = false;
            //
            // checkBoxToggleLeft
            //
            resources.ApplyResources(checkBoxToggleLeft, "checkBoxToggleLeft");
            checkBoxToggleLeft.Name = "checkBoxToggleLeft";
            checkBoxToggleLeft.UseVisualStyleBackColor = true;
            //
            // checkBoxToggleMiddle
            //
            resources.ApplyResources(checkBoxToggleMiddle, "checkBoxToggleMiddle");
            checkBoxToggleMiddle.Name = "checkBoxToggleMiddle";
            checkBoxToggleMiddle.UseVisualStyleBackColor = true;
            //
            // checkBoxToggleRight
            //
            resources.ApplyResources(checkBoxToggleRight, "checkBoxToggleRight");
            checkBoxToggleRight.Name = "checkBoxToggleRight";
            checkBoxToggleRight.UseVisualStyleBackColor = true;
            //
            // genericDeviceLabel
            //
            resources.ApplyResources(genericDeviceLabel, "genericDeviceLabel");
            genericDeviceLabel.Name = "genericDeviceLabel";
            //
            // genericDevComboBox
            //
            genericDevComboBox.CausesValidation = false;
            genericDevComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(genericDevComboBox, "genericDevComboBox");
            genericDevComboBox.Name = "genericDevComboBox";
            //
            // rightComboBox
            //
            rightComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            rightComboBox.FormattingEnabled = true;
            resources.ApplyResources(rightComboBox, "rightComboBox");
            rightComboBox.Name = "rightComboBox";
            //
            // FootpedalControl
            //
            AutoScaleMode = AutoScaleMode.None;
            AutoValidate = AutoValidate.Disable;
            CausesValidation = false;
            Controls.Add(footpedalGroupBox);
            resources.ApplyResources(this, "$this");
            Name = "FootpedalControl";
            footpedalGroupBox.ResumeLayout(false);
            footpedalGroupBox.PerformLayout();
            ResumeLayout(false);

        }

        /// <summary>
        /// Item type bound to the combos. Its Value and Display property names are referenced as
        /// strings in SetComboBoxMapping, so renaming them breaks the binding.
        /// </summary>
        class ComboBoxMapping
        {
            private object _value;
            private string _display;

            public ComboBoxMapping(object indexValue, string displayText)
            {
                _value = indexValue;
                _display = displayText;
            }

            public object Value
            {
                get { return _value; }
            }

            public string Display
            {
                get { return _display; }
            }
        }
    }
}
