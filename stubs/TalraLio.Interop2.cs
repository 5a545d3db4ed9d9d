// Stand-in for the maker's TalraLio.Interop2 library: the driver's configuration record, with only
// the fields that AldeTo reads and writes.
namespace TalraLio.Interop2 {
    /// <summary>
    /// One control's settings as the driver stores them. The fields are passed by ref.
    /// </summary>
    public struct CONFIGURATION_DATA {
        public string ControlDeviceSpecificInfo;
        public int FP_LButton;
        public int FP_TButton;
        public int FP_RButton;
    }
}
