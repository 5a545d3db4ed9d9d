/*
 * Two enums: a flags set of foot pedal buttons with named combinations, and control command codes
 * that come in pressed/released pairs.
 */
using System;
using TalraLio.Interop2;
using System.Windows.Forms;
using TalraLio.GalveVex;
using TalraLio.AldeTo.Configuration;

namespace TalraLio.AldeTo
{
    /// <summary>
    /// Each combined member equals the bitwise OR of its single buttons, e.g. Button1 | Button3 = 1
    /// | 4 = 5 = Button1AndButton3, and All = 1 | 2 | 4 = 7.
    /// </summary>
    [Flags]
    public enum EFootPedalState
    {
        None = 0,
        Button1 = 1,
        Button2 = 2,
        Button3 = 4,
        Button1AndButton2 = 3,
        Button1AndButton3 = 5,
        Button2AndButton3 = 6,
        All = 7,
        /// <summary>
        /// int.MinValue sets only the sign bit, so Void cannot equal any combination of the three
        /// button bits.
        /// </summary>
        Void = int.MinValue
    }

    /// <summary>
    /// After ERROR each pressed code is even and its released code is that value plus one, e.g.
    /// PLAY_PRESSED 4 and PLAY_RELEASED 5.
    /// </summary>
    public enum EMciCtrlCommands
    {
        ERROR = 1,
        STOP_PRESSED = 2,
        STOP_RELEASED = 3,
        PLAY_PRESSED = 4,
        PLAY_RELEASED = 5,
        RECORD_PRESSED = 6,
        RECORD_RELEASED = 7,
        INSERT_PRESSED = 8,
        INSERT_RELEASED = 9,
        LETTEREND_PRESSED = 10,
        LETTEREND_RELEASED = 11,
        FRWD_PRESSED = 12,
        FRWD_RELEASED = 13,
        FFWD_PRESSED = 14,
        FFWD_RELEASED = 15,
        PRIORITY_PRESSED = 16,
        PRIORITY_RELEASED = 17,
        CCBUTTON_PRESSED = 18,
        CCBUTTON_RELEASED = 19,
        PSTOGGLE_PRESSED = 20,
        PSTOGGLE_RELEASED = 21,
        RES1_PRESSED = 22,
        RES1_RELEASED = 23,
        RES2_PRESSED = 24,
        RES2_RELEASED = 25,
        RES3_PRESSED = 26,
        RES3_RELEASED = 27,
        RES4_PRESSED = 28,
        RES4_RELEASED = 29,
    }
}
