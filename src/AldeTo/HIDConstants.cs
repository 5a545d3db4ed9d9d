
/*
 * Holds the string names shared by code that reads and writes a device list: element names for the
 * list and each entry, attribute names for a device's identity, IDs and button mapping,
 * control-type values, and fixed GUID strings for specific devices.
 */
namespace TalraLio.AldeTo
{
    public class HIDConstants
    {
        /// <summary>
        /// A device list is one "devices" element that holds any number of "device" elements.
        /// </summary>
        public static string DevicesTagName = "devices";
        public static string DeviceTagName = "device";

        public static string GuidAttrName = "guid";
        public static string DisplayAttrName = "displayName";
        public static string VendorAttrName = "vendorId";
        public static string ProductAttrName = "productId";
        public static string OutputArrayElementAttrName = "outputArrayElement";
        public static string LeftButtonAttrName = "leftButton";
        public static string MiddleButtonAttrName = "middleButton";
        public static string RightButtonAttrName = "rightButton";

        /// <summary>
        /// The three toggle types differ only by the button letter, L, T or R, in both the field
        /// name and its value.
        /// </summary>
        public static string ControlType_FP_LB_Toggle = "FP_LButton_Toggle";
        public static string ControlType_FP_TB_Toggle = "FP_TButton_Toggle";
        public static string ControlType_FP_RB_Toggle = "FP_RButton_Toggle";
        
        public static string ControlType_NewFromDevice = "NewFromDevice";
        public static string ControlType_NewOnSend = "NewOnSend";

        public static string SelectedTagName = "selected";

        

        // Our device specific GUIDs for foot pedals  
        public const string VEC_INFINITY               = "ea8a60aa-06d9-41f9-844d-82c42f4bbee8";
        /// <summary>
        /// Unlike the fields above, these are const, so their values are compiled into any code
        /// that references them.
        /// </summary>
        public const string GRUNDIG_583USB             = "4316c600-6492-43eb-bf83-1336a511e9e0";
        public const string OLYMPUS_RS28               = "83e3a188-9530-447e-9cb2-22ad13b57520";
        public const string PHILIPS_FOOT_CONTROL_2330  = "4d77ecd2-2bef-4201-8a9e-6617b41ef4d9";
        public const string PHILIPS_FOOT_CONTROL_2310  = "01b5e525-4432-4c32-ad4d-c2cb86e01bc5";

    }
}
