/*
 * Declares the data shapes exchanged with a native BERT manager library, plus helpers that turn
 * packed hardware words into display text. The sequential structs mirror native memory. Field
 * order, the one-byte bool and four-byte enum marshaling, and the fixed ByValArray sizes together
 * set the byte layout, so reordering or resizing any field shifts everything after it. BoardInfo
 * adds formatting helpers for its packed IP, revision, MAC and serial fields, and raises
 * PropertyChanged when adapterType is set. The enums supply the status codes, option flag bits and
 * mode values carried in these structs.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace IXROREL.BERT2
{
    /// <summary>
    /// With sequential layout the native side reads these fields in declaration order; only
    /// instance fields count, so the adapterType property and the static handler field add nothing
    /// to the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfo : INotifyPropertyChanged
    {
        public ushort deviceID;
        public ushort hardwareRev;
        public uint firmwareRev;
        public ushort silabRev;
        public uint ipAddress;
        public uint Mask;
        public uint Gateway;
        public UInt64 MAC;
        /// <summary>
        /// The native layout fixes this at 10 inline bytes; GetSerialNumber renders however many
        /// bytes the managed array holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] serialNumber;

        /// <summary>
        /// Marshaled as a single byte instead of the default four-byte Win32 BOOL, to match a
        /// one-byte flag on the native side.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool bootloader_flag;

        [MarshalAs(UnmanagedType.I1)]
        public bool isAdapterMode;

        /// <summary>
        /// This backing field carries the adapter type in the native layout as a four-byte int
        /// after isAdapterMode; assigning it directly skips the change notification.
        /// </summary>
        ADAPTERTYPEVALUES _adapterType;
        public ADAPTERTYPEVALUES adapterType { 
            get
            {
                return _adapterType;
            }
            // The event is raised on every assignment, even when the value is unchanged. The
            // sender is a boxed copy of this struct, so handlers cannot modify the original
            // through it.
            set
            {
                _adapterType = value;
                propertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(adapterType)));
            }
        }
        // The handlers are kept in a static field, so that no delegate field joins the native
        // layout after adapterType.
        static PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Because the handler list is static, every BoardInfo value shares it: subscribing on one
        /// instance means hearing adapterType changes made on any instance, and removing a handler
        /// takes it off that one shared list.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged { add { propertyChanged += value; } remove { propertyChanged -= value; } }

        public static string getIPString(uint ipValue)
        {
            return ($"{ipValue >> 24}.{(ipValue >> 16) & 0xFF}.{(ipValue >> 8) & 0xFF}.{ipValue & 0xFF}");
        }

        /// <summary>
        /// Uses only the low 12 bits, split into three four-bit fields, and prints them as
        /// major.intgration.minor, so the lowest nibble comes second and the middle nibble last.
        /// For example 0x0123 gives major 1, minor 2, intgration 3 and the text "1.3.2".
        /// </summary>
        public static string getRevisionString(ushort revValue)
        {
            int major = (revValue >> 8) & 0xF;
            int minor = (revValue >> 4) & 0xF;
            int intgration = revValue & 0xF;
            return ($"{major}.{intgration}.{minor}");
        }
        /// <summary>
        /// Takes bits 16-23, then 8-15, then 0-7, and ignores the top byte; for example 0x00020301
        /// gives "2.3.1".
        /// </summary>
        public static string getFWRevisionString(uint revValue)
        {
            uint firstPart = (revValue>>16) & 0xFF;
            uint secondPart = (revValue) & 0xFF;
            uint thirdPart = (revValue >> 8) & 0xFF;

            // A low byte of 0xFF is shown as 0, so 0x000203FF gives "2.3.0".
            if (secondPart == 0xFF)
            {
                secondPart = 0;
            }
            return ($"{firstPart}.{thirdPart}.{secondPart}");
        }
        /// <summary>
        /// Prints only the low 48 bits, most significant byte first, with "::" between bytes;
        /// 0x0000A1B2C3D4E5F6 gives "A1::B2::C3::D4::E5::F6".
        /// </summary>
        public string GetMAC()
        {
            return ($"{(MAC >> 40) & 0xFF:X2}::{(MAC >> 32) & 0xFF:X2}::{(MAC >> 24) & 0xFF:X2}::{(MAC >> 16) & 0xFF:X2}::{(MAC >> 8) & 0xFF:X2}::{(MAC >> 0) & 0xFF:X2}");


        }
        /// <summary>
        /// Each byte becomes two uppercase hex digits, so the 10-byte field yields 20 characters. A
        /// default BoardInfo has a null serialNumber, and the foreach then throws
        /// NullReferenceException.
        /// </summary>
        public string GetSerialNumber()
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in this.serialNumber)
            {
                sb.AppendFormat("{0:X2}", b);
            }

            return sb.ToString();
        }
    }
    /// <summary>
    /// Values are powers of two, so several kinds can be combined in one int with bitwise OR. These
    /// numbers differ from ADAPTERTYPEVALUES (QSFP is 2 here but 3 there), so casting between the
    /// two enums changes the meaning.
    /// </summary>
    public enum ADAPTERTYPEFLAGS : int
    {
        ADAPTERTYPE_QDD = 1,
        ADAPTERTYPE_QSFP = 2,
        ADAPTERTYPE_OSFP = 4,
        ADAPTERTYPE_SFP = 8,
        ADAPTERTYPE_SFP_DD = 16
    };

    /// <summary>
    /// These are single values, not bits: -1 marks that detection has produced no result and 0
    /// means no adapter. BoardInfo.adapterType uses this type.
    /// </summary>
    public enum ADAPTERTYPEVALUES : int
    {
        ADAPTERTYPE_UNDETECTED = -1,
        ADAPTERTYPE_NoAdapter = 0,
        ADAPTERTYPE_QDD = 1,
        ADAPTERTYPE_OSFP = 2,
        ADAPTERTYPE_QSFP = 3,
        ADAPTERTYPE_SFP = 4,
        ADAPTERTYPE_CFP2 = 5,
        ADAPTERTYPE_SFP_DD = 6,
    };

    public enum ADAPTER_EXTERNALMODE : int
    {
        ADAPTER_EXTERNALMODE_DISABLED = 0,
        ADAPTER_EXTERNALMODE_HW_ENABLED = 1,
        ADAPTER_EXTERNALMODE_SW_ENABLED = 2
    };

    /// <summary>
    /// Bit flags, so one int can select several supply rails to monitor at once.
    /// </summary>
    public enum ADAPTER_VOLTAGE_CURRENT_MONITOR : int
    {
        ADAPTER_VOLTAGEMONITOR_VCC = 1,
        ADAPTER_VOLTAGEMONITOR_VCC1 = 2,
        ADAPTER_VOLTAGEMONITOR_VCCTX = 4,
        ADAPTER_VOLTAGEMONITOR_VCCRX = 8
    };

    /// <summary>
    /// Bit flags; for example 1 | 4 = 5 selects voltage and temperature together.
    /// </summary>
    public enum ADAPTER_MONITOR : int
    {
        ADAPTER_MONITOR_VOLTAGE = 1,
        ADAPTER_MONITOR_CURRENT = 2,
        ADAPTER_MONITOR_TEMPERATURE = 4
    }
    /// <summary>
    /// NEG10DB takes the implicit value 1.
    /// </summary>
    public enum AFETRIM_OPT : int
    {
        AFETRIM_NEG4DB = 0,
        AFETRIM_NEG10DB
    };

    /// <summary>
    /// Declared without an access modifier, so this enum and the other ALB enums below are internal
    /// to the assembly.
    /// </summary>
    enum ALBTYPE : int
    {
        FWOPTFLAG_ALB1 = 1,
        FWOPTFLAG_ALB2 = 2,
        FWOPTFLAG_ALB3 = 4
    };
    enum ALBrates : int
    {
        FWOPTFLAG_ALB2_RATES_NOTFIXED = 2,
        FWOPTFLAG_ALB2_RATES_FIXED = 4
    };

    enum ALBPWRSpotAvailability : int
    {
        FWOPTFLAG_ALB_PWR_availibility = 1,
    };
    enum ALBPWMCount : int
    {
        FWOPTFLAG_ALB_PWM_SPOT_COUNT = 1,
    };

    enum ALBSTATICCount : int
    {
        FWOPTFLAG_ALB_STATIC_SPOT_COUNT = 1,
    };
    /// <summary>
    /// Has the same names and numbers as ADAPTERTYPEVALUES, so a cast between the two keeps the
    /// meaning.
    /// </summary>
    public enum AdapterType : int
    {
        ADAPTERTYPE_UNDETECTED = -1,
        ADAPTERTYPE_NoAdapter = 0,
        ADAPTERTYPE_QDD = 1,
        ADAPTERTYPE_OSFP = 2,
        ADAPTERTYPE_QSFP = 3,
        ADAPTERTYPE_SFP = 4,
        ADAPTERTYPE_CFP2 = 5,
        ADAPTERTYPE_SFP_DD = 6,
    }
    /// <summary>
    /// Embedded inline wherever it appears: as the single advancedAmplitude of
    /// ConfigurationSettingForAllTX and as each of the 16 entries in
    /// ConfigurationSettings.advancedAmplitude.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AdvancedAmplitude
    {
        [Description("Main")]
        public int mainTap;
        [Description("Post-Emphasis")]
        public int postEmphasis;
        [Description("Pre-Emphasis")]
        public int preEmphasis;
        [Description("Inner-Eye")]
        public int innerLevel;
        [Description("Outer-Eye")]
        public int outterLevel;
        [Description("Scaling %")]
        public int scalingLevel;
        /// <summary>
        /// Holds exactly 21 four-byte ints inline, the same count as ConfigurationSettings.allTaps.
        /// </summary>
        [Description("Tap ")]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21, ArraySubType = UnmanagedType.I4)]
        public int[] taps;
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct AmpRange
    {
        public int min;
        public int max;
        /// <summary>
        /// An enum field with no MarshalAs attribute marshals as its underlying int, which takes
        /// four bytes.
        /// </summary>
        public CALIBRATION_MODES calMode;
    }
    public enum BERFLAGS : int
    {
        FWOPTFLAG_BERCh1 = 0x00000001,
        FWOPTFLAG_BERCh2 = 0x00000002,
        FWOPTFLAG_BERCh3 = 0x00000004,
        FWOPTFLAG_BERCh4 = 0x00000008,
        FWOPTFLAG_BERCh5 = 0x00000010,
        FWOPTFLAG_BERCh6 = 0x00000020,
        FWOPTFLAG_BERCh7 = 0x00000040,
        FWOPTFLAG_BERCh8 = 0x00000080,
    }
    /// <summary>
    /// Numbering is implicit: SUCCESS is 0 and each later code is one higher, up to BER_ENABLED at
    /// 11. Inserting a member renumbers everything after it.
    /// </summary>
    public enum BERTMGR_STATUS : uint
    {
        BERTMGR_SUCCESS = 0,
        BERTMGR_FAILED,
        BERTMGR_TIMEOUT,
        BERTMGR_NOT_CONNECTED,
        BERTMGR_INVALID_INPUT,
        BERTMGR_INVALID_INSTANCE,
        BERTMGR_INVALID_CALIBRATION,
        BERTMGR_INCOMPATIBLE_CONFIG,
        BERTMGR_UNSUPPORTED_OPTION,
        BERTMGR_CLOCK_FAILED,
        BERTMGR_BER_DISABLED,
        BERTMGR_BER_ENABLED
    }
    /// <summary>
    /// ADV is -1 and the others count up from there: LRLV 0, LRHV 1, HRLV 2, HRHV 3.
    /// </summary>
    public enum CALIBRATION_MODES : int
    {
        CALMODE_ADV = -1,
        CALMODE_LRLV,
        CALMODE_LRHV,
        CALMODE_HRLV,
        CALMODE_HRHV
    }
    public enum CDRCHANNELSOURCEAVAILABILITYFLAGS : int
    {
        FWOPTFLAG_RX0CDR = 0x00000001,
        FWOPTFLAG_RX1CDR = 0x00000002,
        FWOPTFLAG_RX2CDR = 0x00000004,
        FWOPTFLAG_RX3CDR = 0x00000008,
        FWOPTFLAG_RX4CDR = 0x00000010,
        FWOPTFLAG_RX5CDR = 0x00000020,
        FWOPTFLAG_RX6CDR = 0x00000040,
        FWOPTFLAG_RX7CDR = 0x00000080,
    }
    enum CDRDividersFLAGS : int
    {
        FWOPTFLAG_Div32 = 0x00000001,
        FWOPTFLAG_Div64 = 0x00000002,
        FWOPTFLAG_Div128 = 0x00000004,
        FWOPTFLAG_Div256 = 0x00000008,
        FWOPTFLAG_Div512 = 0x00000010,
        FWOPTFLAG_Div1024 = 0x00000020,
        FWOPTFLAG_Div2048 = 0x00000040,
        FWOPTFLAG_Div4096 = 0x00000080,
    }
    /// <summary>
    /// EXTERNAL is 1 here, while CLOCKSOURCE.EXTERNAL is 0; the two enums share a name but not
    /// values.
    /// </summary>
    public enum CLOCKMODE : int
    {
        MONITORCLK_CH0toCH3 = 0,
        EXTERNAL = 1,
        REFCLK = 2,
        MONITORCLK_CH4toCH7 = 3,
        CDR = 4,
        CDR_CH4toCH7 = 5,
        CleanCLK = 6
    }
    public enum CLOCKSOURCE : int
    {
        EXTERNAL = 0,
        INTERNAL
    }
    /// <summary>
    /// Byte-sized, so it can be read straight from a one-byte field. Values with no member here,
    /// such as 0x10, still cast and print as their number.
    /// </summary>
    public enum CONNECTOR_TYPE : byte
    {
        CONNECTOR_TYPE_Unknown = 0X00,
        CONNECTOR_TYPE_SC = 0X01,
        CONNECTOR_TYPE_FC_Style_1 = 0X02,
        CONNECTOR_TYPE_FC_Style_2 = 0X03,
        CONNECTOR_TYPE_BNC_TNC = 0X04,
        CONNECTOR_TYPE_FC_coax_headers = 0X05,
        CONNECTOR_TYPE_Fiberjack = 0X06,
        CONNECTOR_TYPE_LC = 0X07,
        CONNECTOR_TYPE_MT_RJ = 0X08,
        CONNECTOR_TYPE_MU = 0X09,
        CONNECTOR_TYPE_SG = 0X0A,
        CONNECTOR_TYPE_Optical_Pigtail = 0X0B,
        CONNECTOR_TYPE_MPO_1x12 = 0X0C,
        CONNECTOR_TYPE_MPO_2x16 = 0X0D,
        /// <summary>
        /// Reserved at 0x0E and RESERVED at 0x29 are two distinct members whose names differ only
        /// in case.
        /// </summary>
        CONNECTOR_TYPE_Reserved = 0X0E,
        CONNECTOR_TYPE_HSSDC_II = 0X20,
        CONNECTOR_TYPE_Copper_pigtail = 0X21,
        CONNECTOR_TYPE_RJ45 = 0X22,
        CONNECTOR_TYPE_No_separable_connector = 0X23,
        CONNECTOR_TYPE_MXC_2x16 = 0X24,
        CONNECTOR_TYPE_CS_Optical = 0X25,
        CONNECTOR_TYPE_MINI_CS = 0X26,
        CONNECTOR_TYPE_MPO_2x12 = 0X27,
        CONNECTOR_TYPE_MPO_1x16 = 0X28,
        CONNECTOR_TYPE_RESERVED = 0X29,
        CONNECTOR_TYPE_Vendor_specific = 0X80
    };

    public enum CTLEFLAGS : int
    {
        FWOPTFLAG_CTLEALL = 0x00000001,
        FWOPTFLAG_CTLEPERCHAN = 0x00000002,
    }
    public enum ChannelMappingFLAGS : int
    {
        FWOPTFLAG_QDD = 0x00000001,
        FWOPTFLAG_QSFP = 0x00000002,
        FWOPTFLAG_OSFP = 0x00000004,
    }

    /// <summary>
    /// Bit 0x04 is not assigned, so NRZmode is 0x08 and PAMmode is 0x10.
    /// </summary>
    public enum ChipSetupFLAGS : int
    {
        FWOPTFLAG_PreCoding = 0x00000001,
        FWOPTFLAG_GrayMapping = 0x00000002,
        FWOPTFLAG_NRZmode = 0x00000008,
        FWOPTFLAG_PAMmode = 0x00000010
    }
    /// <summary>
    /// Covers four groups of four channels for both monitor clock and CDR outputs, plus two
    /// reference clock bits.
    /// </summary>
    public enum ClockOutFLAGS : int
    {
        FWOPTFLAG_RefClk = 0x00000001,
        FWOPTFLAG_MonitorClk_CH0to3 = 0x00000002,
        FWOPTFLAG_MonitorClk_CH4to7 = 0x00000004,
        FWOPTFLAG_MonitorClk_CH8to11 = 0x00000008,
        FWOPTFLAG_MonitorClk_CH12to15 = 0x00000010,
        FWOPTFLAG_RefClkPLL2 = 0x00000020,
        FWOPTFLAG_CDR_Ch0to3 = 0x00000040,
        FWOPTFLAG_CDR_Ch4to7 = 0x00000080,
        FWOPTFLAG_CDR_Ch8to11 = 0x00000100,
        FWOPTFLAG_CDR_Ch12to15 = 0x00000200,
    }

    /// <summary>
    /// Each field marshals at the size its MarshalAs gives: enums and ints take four bytes, bools
    /// one byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ConfigurationSettingForAllRX
    {

        [MarshalAs(UnmanagedType.I4)]
        public PATTERN Pattern;
        [MarshalAs(UnmanagedType.I1)]
        public bool Invert;
        [MarshalAs(UnmanagedType.I1)]
        public bool Enable;
        [MarshalAs(UnmanagedType.I4)]
        public DSPMODE DSPmode;
        [MarshalAs(UnmanagedType.I4)]
        public int CTLEvalue;
        [MarshalAs(UnmanagedType.I4)]
        public int VGAgain;
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct ConfigurationSettingForAllTX
    {

        [MarshalAs(UnmanagedType.I4)]
        public PATTERN Pattern;
        [MarshalAs(UnmanagedType.I1)]
        public bool Invert;
        [MarshalAs(UnmanagedType.I1)]
        public bool Enable;
        /// <summary>
        /// Inlined in full, including its taps array, so that array must hold 21 elements when the
        /// struct is marshaled.
        /// </summary>
        public AdvancedAmplitude advancedAmplitude;
        [MarshalAs(UnmanagedType.I4)]
        public int approxAmp;
        [MarshalAs(UnmanagedType.I4)]
        public ERRORPATTERN errorModes;
        /// <summary>
        /// A single unsigned byte, so only 0 to 255 fit.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public byte duration;
        [MarshalAs(UnmanagedType.I1)]
        public byte gap;
        [MarshalAs(UnmanagedType.I1)]
        public bool errorState;
        [MarshalAs(UnmanagedType.I1)]
        public bool IsContinuous;
        [MarshalAs(UnmanagedType.R8)]
        public double NoiseLinerate;
        [MarshalAs(UnmanagedType.I1)]
        public bool NoiseStatus;
        [MarshalAs(UnmanagedType.I1)]
        public bool NoiseChannelEnabled;
        [MarshalAs(UnmanagedType.I4)]
        public int NoiseLevel;
        [MarshalAs(UnmanagedType.R8)]
        public double actualBurst;
        [MarshalAs(UnmanagedType.R8)]
        public double burstRate;
        [MarshalAs(UnmanagedType.I4)]
        public PATTERN txPatternNoise;
        /// <summary>
        /// Although private, this field is still part of the sequential layout and keeps its
        /// four-byte slot between txPatternNoise and NoiseUserDefinedPattern.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        private SIGMODULATION NoiseeyeMode;
        public UserDefinedPatternDefinition NoiseUserDefinedPattern;
        public UserDefinedPatternDefinition UserDefinedPattern;

        [MarshalAs(UnmanagedType.I1)]
        public bool isAdvanced;
        [MarshalAs(UnmanagedType.R8)]
        public double errorRate;
        [MarshalAs(UnmanagedType.R8)]
        public double actualErrorRate;
        [MarshalAs(UnmanagedType.I4)]
        public int amplitude;



    }
    /// <summary>
    /// The whole test configuration is marshaled as one block. Every ByValArray field below must be
    /// allocated with its SizeConst length (16 per channel, 21 for allTaps) before the struct is
    /// passed to native code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ConfigurationSettings
    {
        [MarshalAs(UnmanagedType.R8)]
        public double linerate;
        [MarshalAs(UnmanagedType.I4)]
        public SIGMODULATION eyemode;
        [MarshalAs(UnmanagedType.I1)]
        public bool grayMaping;
        [MarshalAs(UnmanagedType.I1)]
        public bool preCoding;
        [MarshalAs(UnmanagedType.I1)]
        public bool chipMode;

        [MarshalAs(UnmanagedType.I4)]
        public CLOCKSOURCE clockSource;
        [MarshalAs(UnmanagedType.I4)]
        public CLOCKMODE clockType;
        [MarshalAs(UnmanagedType.I4)]
        public int divider;
        [MarshalAs(UnmanagedType.I1)]
        public bool FEC;
        [MarshalAs(UnmanagedType.I4)]
        public FECMODE FECMode;
        [MarshalAs(UnmanagedType.I4)]
        public FECPATTERN FECPattern;
        [MarshalAs(UnmanagedType.I4)]
        public TAPSMODE TapsMode;
        [MarshalAs(UnmanagedType.I1)]
        public bool IEEEMode;
        /// <summary>
        /// One flag per tap, matching the 21 taps of AdvancedAmplitude.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21, ArraySubType = UnmanagedType.I1)]
        public bool[] allTaps;

        /// <summary>
        /// Indexed by channel, 0 to 15; the tx and rx arrays that follow use the same indexing.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public PATTERN[] txPattern;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public PATTERN[] rxPattern;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] txInvert;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] rxInvert;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] txEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] rxEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public int[] amplitude;
        /// <summary>
        /// Holds 16 inline copies of AdvancedAmplitude, each with its own 21-element taps array
        /// that must also be allocated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public AdvancedAmplitude[] advancedAmplitude;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public AmpRange[] amplitudeRange;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public ERRORPATTERN[] errorModes;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public byte[] duration;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public byte[] gap;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] errorState;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public DSPMODE[] DSPmode;
        [MarshalAs(UnmanagedType.I1)]
        public bool calIsValid;
        /// <summary>
        /// Inlined, so its own per-channel arrays, 16 elements each, also need allocating before
        /// marshaling.
        /// </summary>
        public NoiseSettings NoiseSettings;

        [MarshalAs(UnmanagedType.I1)]
        public bool ShallowLoopback;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FECLinks;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UserDefinedPatternDefinition[] UserDefinedPattern;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UserDefinedPatternDoubleDefinition[] UserDefinedPatternDouble;
        [MarshalAs(UnmanagedType.I4)]
        public AFETRIM_OPT AFE_Trim;
        [MarshalAs(UnmanagedType.I1)]
        public bool FECAvailability;
        [MarshalAs(UnmanagedType.I4)]
        public int vegaDivider;
        [MarshalAs(UnmanagedType.I4)]
        public int CDRDivider;
        [MarshalAs(UnmanagedType.I4)]
        public int CDRSource;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public int[] CTLE;
        [MarshalAs(UnmanagedType.I1)]
        public bool PMEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool PMRJEnabled;
        [MarshalAs(UnmanagedType.U2)]
        public ushort PMAmplitude;

        [MarshalAs(UnmanagedType.U2)]
        public ushort PMamplitude_ps;

        /// <summary>
        /// Marshaled as an eight-byte unsigned value.
        /// </summary>
        [MarshalAs(UnmanagedType.U8)]
        public ulong PMFrequency;
        [MarshalAs(UnmanagedType.U2)]
        public ushort PMRJAmplitude;
        [MarshalAs(UnmanagedType.U2)]
        public ushort PMShifter;
        [MarshalAs(UnmanagedType.U2)]
        public ushort PRBSAmplitude;
        [MarshalAs(UnmanagedType.U2)]
        public ushort PMSwing;
        [MarshalAs(UnmanagedType.U2)]
        public ushort PMPattern;
        [MarshalAs(UnmanagedType.I1)]
        public bool FMEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool FMRJEnabled;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FMAmplitude;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FMamplitude_ps;

        [MarshalAs(UnmanagedType.U8)]
        public ulong FMFrequency;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FMRJAmplitude;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FMShifter;
        [MarshalAs(UnmanagedType.I1)]
        public bool FixedEQ;
        [MarshalAs(UnmanagedType.I1)]
        public bool JTOLavailibility;
        [MarshalAs(UnmanagedType.I1)]
        public bool isExternal100;
        [MarshalAs(UnmanagedType.I1)]

        public bool PCIEavailibility;
    }
    /// <summary>
    /// Noise injection settings: the noise line rate, the overall noise status, and per channel
    /// (16) enable, level, TX pattern and burst rate.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NoiseSettings
    {
        [MarshalAs(UnmanagedType.R8)]
        public double NoiseLinerate;
        [MarshalAs(UnmanagedType.I1)]
        public bool NoiseStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] NoiseChannelEnabled;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public int[] NoiseLevel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public PATTERN[] txPatternNoise;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.R8)]
        public double[] burstRate;
    }
    /// <summary>
    /// OSFP is 0 and QDD is 1 here, unlike ADAPTERTYPEVALUES, where QDD is 1 and OSFP is 2.
    /// </summary>
    public enum DAUGHTERCARD : int
    {
        UNKNOWN = -1,
        OSFP = 0,
        QDD = 1
    }
}
