using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace IXROREL.BERT2
{
    #region Enums
    /// <summary>
    /// Values are single bits, so several monitors can be combined with bitwise OR into one mask;
    /// new members must use the next unused power of two, here 16384.
    /// </summary>
    public enum MONITORFLAGS
    {
        MONITOR_LOS = 1,
        MONITOR_DSP = 2,
        MONITOR_SIGNALDETECT = 4,
        MONITOR_TXLOCK = 8,
        MONITOR_RXLOCK = 16,
        MONITOR_TEMPERATURE = 32,
        MONITOR_SNR = 64,
        MONITOR_VOLTAGE = 128,
        MONITOR_CURRENT = 256,
        MONITOR_FFETAPS = 512,
        MONITOR_XT_TXLOCK = 1024,
        MONITOR_ADAPTER = 2048,
        MONITOR_TRANSCEIVER = 4096,
        MONITOR_SECOND_TRANSCEIVER = 8192
    }
    public enum RefClkHighRateFLAGS
    {
        RefClk_HR165 = 1,
        RefClk_HR170 = 2,
        RefClk_HR340 = 4
    }
    public enum RefClkLowRateFLAGS
    {
        RefClk_LR64 = 1,
        RefClk_LR66 = 2,
        RefClk_LR165 = 4,
        RefClk_LR170 = 8
    }
    public enum PAMAvailabilityFLAGS
    {
        /// <summary>
        /// Capability bits are independent, so a value of 3 means both low-rate and high-rate PAM
        /// are available.
        /// </summary>
        FWOPTFLAG_PAMLowRate = 1,
        FWOPTFLAG_PAMHighRate = 2,
    }
    public enum TXinvertFLAGS
    {
        /// <summary>
        /// Bit n minus 1 selects channel n, so an eight-channel mask fits in one byte; channel 8 is
        /// 128.
        /// </summary>
        FWOPTFLAG_TXinvertCh1 = 1,
        FWOPTFLAG_TXinvertCh2 = 2,
        FWOPTFLAG_TXinvertCh3 = 4,
        FWOPTFLAG_TXinvertCh4 = 8,
        FWOPTFLAG_TXinvertCh5 = 16,
        FWOPTFLAG_TXinvertCh6 = 32,
        FWOPTFLAG_TXinvertCh7 = 64,
        FWOPTFLAG_TXinvertCh8 = 128
    }
    public enum RXinvertFLAGS
    {
        FWOPTFLAG_RXinvertCh1 = 1,
        FWOPTFLAG_RXinvertCh2 = 2,
        FWOPTFLAG_RXinvertCh3 = 4,
        FWOPTFLAG_RXinvertCh4 = 8,
        FWOPTFLAG_RXinvertCh5 = 16,
        FWOPTFLAG_RXinvertCh6 = 32,
        FWOPTFLAG_RXinvertCh7 = 64,
        FWOPTFLAG_RXinvertCh8 = 128
    }
    public enum PAMErrorInsertionFLAGS
    {
        PAMERRINJ_PAT_BIT0 = 0x1,
        PAMERRINJ_PAT_BIT1 = 0x2,
        PAMERRINJ_PAT_BIT01 = 0x4,
        PAMERRINJ_PAT_MSBS = 0x8,
        PAMERRINJ_PAT_LSBS = 0x10,
        PAMERRINJ_PAT_ALL = 0x20,
        PAMERRINJ_PAT_WALK = 0x40,
        PAMERRINJ_PAT_WALK3 = 0x80
    }
    public enum NRZErrorInsertionFLAGS
    {
        NRZERRINJ_PAT_BIT0 = 0x1,
        NRZERRINJ_PAT_BIT1 = 0x2,
        NRZERRINJ_PAT_BIT01 = 0x4,
        NRZERRINJ_PAT_MSBS = 0x8,
        NRZERRINJ_PAT_LSBS = 0x10,
        NRZERRINJ_PAT_ALL = 0x20,
        NRZERRINJ_PAT_WALK = 0x40,
        NRZERRINJ_PAT_WALK3 = 0x80
    }
    public enum SupportedTXPatternFLAGS
    {
        /// <summary>
        /// Bit values here match the low ten bits of SupportedRXPatternFLAGS, so the shared PRBS
        /// patterns have the same bit in both masks, while bits from 0x400 upward exist only for
        /// transmit.
        /// </summary>
        FWOPTFLAG_TXPRBS7 = 0x1,
        FWOPTFLAG_TXPRBS9_4 = 0x2,
        FWOPTFLAG_TXPRBS9_5 = 0x4,
        FWOPTFLAG_TXPRBS11 = 0x8,
        FWOPTFLAG_TXPRBS13 = 0x10,
        FWOPTFLAG_TXPRBS15 = 0x20,
        FWOPTFLAG_TXPRBS16 = 0x40,
        FWOPTFLAG_TXPRBS23 = 0x80,
        FWOPTFLAG_TXPRBS31 = 0x100,
        FWOPTFLAG_TXPRBS58 = 0x200,
        FWOPTFLAG_TXUserDefined = 0x400,
        FWOPTFLAG_TXJP083B = 0x800,
        FWOPTFLAG_TXLIN = 0x1000,
        FWOPTFLAG_TXCJT = 0x2000,
        FWOPTFLAG_TXSSPRQ = 0x4000,
        FWOPTFLAG_TXSQ16 = 0x8000,
        FWOPTFLAG_TXSQ32 = 0x10000,
        FWOPTFLAG_TXIEEE2 = 0x20000,
        FWOPTFLAG_TXIEEE4 = 0x40000,
        FWOPTFLAG_TXOIFCEI = 0x80000,
    }
    public enum SupportedRXPatternFLAGS
    {
        FWOPTFLAG_RXPRBS7 = 0x1,
        FWOPTFLAG_RXPRBS9_4 = 0x2,
        FWOPTFLAG_RXPRBS9_5 = 0x4,
        FWOPTFLAG_RXPRBS11 = 0x8,
        FWOPTFLAG_RXPRBS13 = 0x10,
        FWOPTFLAG_RXPRBS15 = 0x20,
        FWOPTFLAG_RXPRBS16 = 0x40,
        FWOPTFLAG_RXPRBS23 = 0x80,
        FWOPTFLAG_RXPRBS31 = 0x100,
        FWOPTFLAG_RXPRBS58 = 0x200
    }
    public enum TXLOCKFLAGS
    {
        FWOPTFLAG_TXLOCKCh1 = 1,
        FWOPTFLAG_TXLOCKCh2 = 2,
        FWOPTFLAG_TXLOCKCh3 = 4,
        FWOPTFLAG_TXLOCKCh4 = 8,
        FWOPTFLAG_TXLOCKCh5 = 16,
        FWOPTFLAG_TXLOCKCh6 = 32,
        FWOPTFLAG_TXLOCKCh7 = 64,
        FWOPTFLAG_TXLOCKCh8 = 128
    }
    public enum SNRFLAGS
    {
        FWOPTFLAG_SNRPAM = 1,
        FWOPTFLAG_SNRNRZ = 2,
        FWOPTFLAG_SNRHighrate = 4,
        FWOPTFLAG_SNRLowrate = 8
    }
    public enum SHALLOWLOOPBACKFLAG
    {
        FWOPTFLAG_SHALLOWLOOPBACKAVAILABILITY = 1
    }
    public enum LICENSESTATE
    {
        /// <summary>
        /// Indicates a normal operation of license validation function
        /// </summary>
        SUCCESS,
        /// <summary>
        /// Indicates an invalid key. Usally this means that the unique hardware ID isn't included in the list of authorized values.
        /// </summary>
        INVALIDKEY,
        /// <summary>
        /// OVERWRITTEN takes the value 2 because SUCCESS and INVALIDKEY take 0 and 1 by declaration
        /// order.
        /// </summary>
        OVERWRITTEN
    }
    /// <summary>
    /// This enum is for the selection of the clock frequency 
    /// </summary>
    public enum MONITORSETTINGSPARAM
    {
        /// <summary>
        /// Values follow declaration order from 0 to 4, so MONITORCLK_CH4toCH7 is 3, not next to
        /// MONITORCLK_CH0toCH3 in any bit sense; this enum is not a flag set.
        /// </summary>
        MONITORCLK_CH0toCH3,
        EXTERNAL,
        REFCLK,
        MONITORCLK_CH4toCH7,
        CDR
    }
    public enum SIGMODULATION
    {
        /// <summary>
        /// PAM data rate
        /// </summary>
        [Description("GBd")]
        PAM4,
        /// <summary>
        /// NRZ data rate
        /// </summary>
        [Description("GBps")]
        NRZ
    }
    public enum TAPSMODE
    {
        /// <summary>
        /// The Description attribute carries an icon name here, while in SIGMODULATION it carries a
        /// unit string, so readers of this attribute must know which enum they hold.
        /// </summary>
        [Description("3TapsIcon")]
        _3TAPS,
        [Description("7TapsIcon")]
        _7TAPS,
        /// <summary>
        /// _11TAPS and _21TAPS have no Description, so code that reads the attribute must handle
        /// its absence.
        /// </summary>
        _11TAPS,
        _21TAPS
    }
    public enum RX_AMPLITUDE
    {
        RX_AMPLITUDE_100_400,
        RX_AMPLITUDE_300_600,
        RX_AMPLITUDE_400_800,
        RX_AMPLITUDE_600_1200,
        RX_AMPLITUDE_RESERVED,
        /// <summary>
        /// Values 0 to 4 come from declaration order, and CUSTOM is pinned to 15, leaving 5 to 14
        /// unnamed; a raw value in that gap casts without error but matches no member.
        /// </summary>
        RX_AMPLITUDE_CUSTOM = 15
    }
    public enum IDENTIFIER
    {
        /// <summary>
        /// Values are fixed explicitly so that a raw identifier byte read from a module casts
        /// directly; bytes with no member, such as 0x1F to 0x20 or 0x22 to 0x7F, still cast but
        /// match no name.
        /// </summary>
        IDENTIFIER_UNKOWN = 0x00,
        IDENTIFIER_GBIC = 0x01,
        IDENTIFIER_MODULE_SOLDERED = 0x02,
        IDENTIFIER_SFP_SFP_Plus_SFP28 = 0x03,
        IDENTIFIER_XBI_300 = 0x04,
        IDENTIFIER_XENPAK = 0x05,
        IDENTIFIER_XFP = 0x06,
        IDENTIFIER_XFF = 0x07,
        IDENTIFIER_XFP_E = 0x08,
        IDENTIFIER_XPAK = 0x09,
        IDENTIFIER_X2 = 0x0A,
        IDENTIFIER_DWDM_SFP_SFP_PLUS = 0x0B,
        IDENTIFIER_QSFP = 0x0C,
        IDENTIFIER_QSFP_PLUS = 0x0D,
        IDENTIFIER_CXP = 0x0E,
        IDENTIFIER_HD_4X = 0x0F,
        IDENTIFIER_HD_8X = 0x10,
        IDENTIFIER_QSFP_28 = 0x11,
        IDENTIFIER_CXP_28 = 0x12,
        IDENTIFIER_CDFP_Style_1_2 = 0x13,
        IDENTIFIER_HD_4X_Fanout = 0x14,
        IDENTIFIER_HD_8X_Fanout = 0x15,
        IDENTIFIER_CDFP_Style_3 = 0x16,
        IDENTIFIER_MICRO_QSFP = 0x17,
        IDENTIFIER_QSFP_DD = 0x18,
        IDENTIFIER_OSFP_8X = 0x19,
        IDENTIFIER_SFP_DD_2X = 0x1A,
        IDENTIFIER_DSFP = 0x1B,
        IDENTIFIER_X4_MINILINK_OCULINK = 0x1C,
        IDENTIFIER_X8_MINILINK = 0x1D,
        IDENTIFIER_QSFP_PLUS_CMIS = 0x1E,
        /// <summary>
        /// IDENTIFIER_RESERVED covers only the single value 0x21, not a range.
        /// </summary>
        IDENTIFIER_RESERVED = 0x21,
        IDENTIFIER_VENDOR_SPECIFIC = 0x80
    }
    /// <summary>
    /// Members are counted from zero with no explicit values, so inserting a member shifts every
    /// later value.
    /// </summary>
    public enum PAGE
    {
        /// <summary>
        /// The inline note ties this first member to upper page 0 of two banks on QSFP-DD modules,
        /// so its meaning depends on the module identifier.
        /// </summary>
        PAGE_LOWERMEMORY, //In QSFPDD always means Upper page 0 of both banks 0x10 and 0x80
        PAGE_0,
        PAGE_1,
        PAGE_2,
        PAGE_3,
        /// <summary>
        /// PAGE values are ordinal positions, not page numbers: PAGE_16 has the value 5, so page
        /// numbers must be mapped explicitly rather than cast.
        /// </summary>
        PAGE_16, //This is inverted/normal(not tested)
        PAGE_17 //This is inverted/normal(not tested)
    }
    public struct PatternConfig
    {
        /// <summary>
        /// Field order and the marshalling attributes set the native layout, so reordering fields
        /// or changing an attribute changes what the native side reads.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public PATTERN pattern;
        /// <summary>
        /// The bool is marshalled as one byte rather than the default four-byte Win32 BOOL, so the
        /// native field must be a single byte.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool invert;
        /// <summary>
        /// The marshaller requires userDefined to hold exactly 2 elements when this struct is
        /// passed to native code; a null or differently sized array cannot be marshalled as a
        /// two-element inline array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public ulong[] userDefined;
        [MarshalAs(UnmanagedType.I4)]
        public int repetition;
    }
    public enum POWER_CLASS
    {
        /// <summary>
        /// Members have no explicit values, so the class number in each name is one more than its
        /// numeric value, for example POWER_CLASS_1_1_5 is 0.
        /// </summary>
        POWER_CLASS_1_1_5,
        POWER_CLASS_2_3_5,
        POWER_CLASS_3_5,
        POWER_CLASS_4_7,
        POWER_CLASS_5_10,
        POWER_CLASS_6_12,
        POWER_CLASS_7_14,
        POWER_CLASS_8_G_14
    }
    public enum TRANSCEIVER_CONTROLS_FLAGS_QDD
    {
        /// <summary>
        /// Each control signal is a separate bit, so a combined pin state is read by masking with
        /// the member value.
        /// </summary>
        QDD_ADA_MODSEL_L = 0x1,
        QDD_ADA_RESET_L = 0x2,
        QDD_ADA_INITMODE = 0x4,
        QDD_ADA_MODPRS_L = 0x8,
        QDD_ADA_INT_L = 0x10
    }
    public enum TRANSCEIVER_CONTROLS_FLAGS_OSFP
    {
        /// <summary>
        /// OSFP signals use different bit positions from the QSFP-DD set, so a mask from one enum
        /// must not be tested against the other.
        /// </summary>
        OSFP_ADA_RESET_H = 0x1,
        OSFP_ADA_LPMODE_H = 0x2,
        OSFP_ADA_MODPRS_H = 0x4,
        OSFP_ADA_INT_H = 0x8
    }
    /// <summary>
    /// Test patterns. Members count up from 0 in the bit order of SupportedTXPatternFLAGS, so bit i
    /// of a pattern option word is the i-th value; AUTODETECT comes last and is for receive only.
    /// </summary>
    public enum PATTERN : int
    {
        PRBS7,
        PRBS9_4,
        PRBS9_5,
        PRBS11,
        PRBS13,
        PRBS15,
        PRBS16,
        PRBS23,
        PRBS31,
        PRBS58,
        USERDEFINED,
        JP083B,
        LIN,
        CJT,
        SSPRQ,
        SQ16,
        SQ32,
        IEEE2,
        IEEE4,
        OIFCEI,
        AUTODETECT
    }
    /// <summary>
    /// Error insertion patterns, in the bit order of NRZErrorInsertionFLAGS and
    /// PAMErrorInsertionFLAGS: bit i of an error insertion word is the i-th value.
    /// </summary>
    public enum ERRORPATTERN : int
    {
        BIT0,
        BIT1,
        BIT01,
        MSBS,
        LSBS,
        ALL,
        WALK,
        WALK3
    }
    #endregion Enums

    #region Structs
    /// <summary>
    /// This structure hold useful data for pattern generator instancing.
    /// </summary>
    public struct InstanceParams
    {
        /// <summary>
        /// File pathname to save generator setup
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SaveConfig;
        /// <summary>
        /// File pathname to save transmitter bathtub
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SaveBathtub;
        /// <summary>
        /// File pathname to save transmitter eye diagram
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SaveEye;
        /// <summary>
        /// Enable transmitter bathtub contour export flag
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool SaveBathtubEnable;
        /// <summary>
        /// Enable transmitter eye diagram export flag
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool SaveEyeEnable;
    };
    /// <summary>
    /// Measurements result structure
    /// </summary>
    public struct MeasurementsData
    {
        /// <summary>
        /// Each field is a nested struct, so this struct is copied by value and changes to a copy
        /// do not reach the original.
        /// </summary>
        public BERData berData;
        public RealFECData realFecData;
        public EmulatorFECData emulatorFecData;
        public VegaFECData vegaFecData;
        public JtolData jtolData;
        public ItolData itolData;
    }
    public struct PhaseModulationParams
    {
        /// <summary>
        /// Single-byte bools and fixed-width unsigned fields mirror the native layout, which
        /// includes an 8-byte PMFrequency between 2-byte fields, so field order affects padding.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool PMEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool PMRJEnabled;
        [MarshalAs(UnmanagedType.U2)]
        public ushort PMAmplitude;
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
    }
    /// <summary>
    /// Signal error count and error insertion rate for PAM modulation.
    /// </summary>
    public struct SERData
    {
        /// <summary>
        /// Number of symbols for each symbol error counter
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nSymbols;
        /// <summary>
        /// Count of error symbols (incorrect level in PAM symbol)
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31, ArraySubType = UnmanagedType.U4)]
        public uint[] InstantSER;
        /// <summary>
        /// Count of grouped error symbols history since measurement start
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31, ArraySubType = UnmanagedType.U8)]
        public ulong[] AccumulatedSER;
    }
    /// <summary>
    /// Transceiver Basic information after addapter detection
    /// </summary>
    public struct TransBasicInfo
    {
        /// <summary>
        /// Serial Number transceiver.
        /// </summary>
        public string SN;

        /// <summary>
        /// Transceiver Management specification revision.
        /// </summary>
        public byte MSArev;

        /// <summary>
        /// Indicates whether a transceiver is connected to the adapter or not.
        /// </summary>
        public bool isPresent;

        /// <summary>
        /// Indicates whether AUX3 Pin is VCC or VCC FAULT only for CPRI transceivers.
        /// </summary>
        public bool AUX3_isVCC;

        /// <summary>
        /// Indicates whether AUX2 Pin is TEC_CURRENT or TEC_CURRENT FAULT only for CPRI transceivers.
        /// </summary>
        public bool AUX2_isTEC;

        /// <summary>
        /// Indicates whether AUX1 Pin is TEC_CURRENT or TEC_CURRENT FAULT only for CPRI transceivers.
        /// </summary>
        public bool AUX1_isTEC;
    }
    /// <summary>
    /// BER counters of one channel at one instant, one column each of MEASUREMENTSCONTROL's BER group.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BERData
    {
        [MarshalAs(UnmanagedType.I4)]
        public int channel;
        /// <summary>
        /// Seconds since the capture loop started.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Time;
        [MarshalAs(UnmanagedType.U8)]
        public ulong ToTalBitCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong BitCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong ErrorCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedErrorCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong ErrorCount_MSB;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedErrorCount_MSB;
        [MarshalAs(UnmanagedType.U8)]
        public ulong ErrorCount_LSB;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedErrorCount_LSB;
        [MarshalAs(UnmanagedType.R8)]
        public double BER_Interval;
        [MarshalAs(UnmanagedType.R8)]
        public double BER_Realtime;
        [MarshalAs(UnmanagedType.R8)]
        public double BER_MSB_Interval;
        [MarshalAs(UnmanagedType.R8)]
        public double BER_MSB_Realtime;
        [MarshalAs(UnmanagedType.R8)]
        public double BER_LSB_Interval;
        [MarshalAs(UnmanagedType.R8)]
        public double BER_LSB_Realtime;
    }
    /// <summary>
    /// Hardware FEC counters, the FEC COUNT group of MEASUREMENTSCONTROL, instant and accumulated.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RealFECData
    {
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_Skew;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_Corrected_Ones_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_Corrected_Zeros_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_ErrorCount_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_Symbol_ErrorCount_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_CorrectedBitCount_Interval;
        [MarshalAs(UnmanagedType.R8)]
        public double FEC_Symbol_ErrorRate_Interval;
        [MarshalAs(UnmanagedType.R8)]
        public double FEC_CorrectedBitRate_Interval;
        [MarshalAs(UnmanagedType.R8)]
        public double FEC_Frame_ErrorRate_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_CW_UnCorrectedCount_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_CW_CorrectedCount_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_CW_ProcessedCount_Interval;
        [MarshalAs(UnmanagedType.R8)]
        public double FEC_CW_UncorrectedErrorRate_Interval;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_Corrected_Ones;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_Corrected_Zeros;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_ErrorCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_Symbol_ErrorCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_CorrectedBitCount;
        [MarshalAs(UnmanagedType.R8)]
        public double AveragedFEC_Symbol_ErrorRate;
        [MarshalAs(UnmanagedType.R8)]
        public double AveragedFEC_CorrectedBitRate;
        [MarshalAs(UnmanagedType.R8)]
        public double AveragedFEC_Frame_ErrorRate;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_CW_UnCorrectedCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_CW_CorrectedCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_CW_ProcessedCount;
        [MarshalAs(UnmanagedType.R8)]
        public double AccumulatedFEC_CW_UncorrectedErrorRate;
    }
    /// <summary>
    /// Emulated FEC counters: the twelve PAM4 symbol transitions (0 to 1, 0 to 2 ... 3 to 2),
    /// corrected bit errors, blocks and saturated symbol errors, instant and accumulated.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EmulatorFECData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.U8)]
        public ulong[] FEC_SymbolCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_CorrectedBitError;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_BlockCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FEC_SaturatedSymbolError;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.U8)]
        public ulong[] AccumulatedFEC_SymbolCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_CorrectedBitError;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_BlockCount;
        [MarshalAs(UnmanagedType.U8)]
        public ulong AccumulatedFEC_SaturatedSymbolError;
    }
    /// <summary>
    /// Per-symbol error counts of the chip's FEC, in the SERData shape.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VegaFECData
    {
        public SERData serData;
    }
    /// <summary>
    /// One jitter-tolerance point: BER, amplitude, frequency, margin and result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct JtolData
    {
        [MarshalAs(UnmanagedType.R8)]
        public double JTOLBer;
        [MarshalAs(UnmanagedType.R8)]
        public double JTOLAmplitude;
        [MarshalAs(UnmanagedType.R8)]
        public double JTOLFrequency;
        [MarshalAs(UnmanagedType.R8)]
        public double JTOLMargin;
        [MarshalAs(UnmanagedType.R8)]
        public double JTOL;
    }
    /// <summary>
    /// One interference-tolerance point: BER, noise, margin and result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ItolData
    {
        [MarshalAs(UnmanagedType.R8)]
        public double ITOLBer;
        [MarshalAs(UnmanagedType.R8)]
        public double ITOLNoise;
        [MarshalAs(UnmanagedType.R8)]
        public double ITOLMargin;
        [MarshalAs(UnmanagedType.R8)]
        public double ITOL;
    }
    /// <summary>
    /// Histogram of one channel: 256 bins of sample counts over the signal's vertical range.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HistogramData
    {
        [MarshalAs(UnmanagedType.I4)]
        public int channel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.U4)]
        public uint[] values;
    }
    /// <summary>
    /// What the transceiver setters set, per channel (16), with the module's CMIS and line modes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TransceiverConfigurationSettings
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] TX_OutputDisable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] TX_DataPathDeInit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] TX_ForceSquelch;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] TX_SquelchDisable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] TX_PolarityFlip;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public int[] TX_InputEqualization;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] RX_OutputDisable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] RX_SquelchDisable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
        public bool[] RX_PolarityFlip;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public int[] RX_PreCursor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public int[] RX_PostCursor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I4)]
        public RX_AMPLITUDE[] RX_AMPLITUDE;
        [MarshalAs(UnmanagedType.I4)]
        public int CMISMode;
        [MarshalAs(UnmanagedType.I4)]
        public int LineMode;
    }
    #endregion Structs

    #region Interfaces
    /// <summary>
    /// This interface defines all monitor routines
    /// </summary>
    public interface IMonitor
    {
        /// <summary>
        /// Setup instance monitor feature
        /// </summary>
        /// <param name="monitor">Monitor feature required.</param>
        void EnableMonitor(params MONITORFLAGS[] monitor);

        /// <summary>
        /// This function enables the monitor flag
        /// </summary>
        /// <param name="monitor">Monitor feature required.</param>
        /// <param name="flag">true if flag enabled, false if flag disabled.</param>
        void EnableFlag(MONITORFLAGS monitor, bool flag);

        /// <summary>
        /// This function reads the current LOS status
        /// </summary>
        /// <returns> LOS status native value. </returns>
        ushort ReadLOS();

        /// <summary>
        /// Reads one monitor quantity for nChannels channels and returns one native value per
        /// entry.
        /// </summary>
        ushort[] SingleRead(int nChannels, MONITORFLAGS monitor);

        /// <summary>
        /// This function returns measured values by channel
        /// </summary>
        /// <param name="nChannels">Nchannel to perform measure</param>
        /// <param name="monitor">Event flags required</param>
        /// <returns>Measured values by channel</returns>
        Dictionary<MONITORFLAGS, ushort[]> MultiRead(int nChannels, params MONITORFLAGS[] monitor);

        /// <summary>
        /// Read transceiver and adapter EEPROM info.
        /// </summary>
        /// <param name="transPtr">Adapter to read from 0: Transceiver adapter , 1: Second transceiver adapter</param>
        /// <returns>Information stored in EEPROM,present,voltage detection and serial number values</returns>
        TransBasicInfo ReadTransceiverBasicInfo(IntPtr transPtr);
    }
    #endregion Interfaces

    #region Enums
    /// <summary>
    /// If measurement multiplier is required, this enum select what kind of 
    /// reference clock will drive BERT block.
    /// </summary>
    public enum MonitorClkDividersHRFLAGS
    {
        /// <summary>
        /// Divider by one, data rate = incoming optical switch clock rate.
        /// </summary>
        FWOPTFLAG_HRDiv1 = 0x1,
        /// <summary>
        /// Divider by four, data rate = incoming optical switch clock rate / 4.
        /// </summary>
        FWOPTFLAG_HRDiv4 = 0x2,
        /// <summary>
        /// Divider by eight, data rate = incoming optical switch clock rate / 8.
        /// </summary>
        FWOPTFLAG_HRDiv8 = 0x4,
        /// <summary>
        /// Divider by 16, data rate = incoming optical switch clock rate / 16.
        /// </summary>
        FWOPTFLAG_HRDiv16 = 0x8,
        /// <summary>
        /// Divider by 32, data rate = incoming optical switch clock rate / 32.
        /// </summary>
        FWOPTFLAG_HRDiv32 = 0x10,
        /// <summary>
        /// Divider by 64, data rate = incoming optical switch clock rate / 64.
        /// </summary>
        FWOPTFLAG_HRDiv64 = 0x20,
        /// <summary>
        /// Divider by 128, data rate = incoming optical switch clock rate / 128.
        /// </summary>
        FWOPTFLAG_HRDiv128 = 0x40,
    }

    /// <summary>
    /// If measurement multiplier is required, this enum select what kind of 
    /// reference clock will drive BERT block.
    /// </summary>
    public enum MonitorClkDividersLRFLAGS
    {
        /// <summary>
        /// Divider by one, data rate = reference clock frequency.
        /// </summary>
        FWOPTFLAG_LRDiv1 = 0x1,
        /// <summary>
        /// Divider by four, data rate = reference clock frequency / 4.
        /// </summary>
        FWOPTFLAG_LRDiv4 = 0x2,
        /// <summary>
        /// Divider by eight, data rate = reference clock frequency / 8.
        /// </summary>
        FWOPTFLAG_LRDiv8 = 0x4,
        /// <summary>
        /// Divider by 16, data rate = reference clock frequency / 16.
        /// </summary>
        FWOPTFLAG_LRDiv16 = 0x8,
        /// <summary>
        /// Divider by 32, data rate = reference clock frequency / 32.
        /// </summary>
        FWOPTFLAG_LRDiv32 = 0x10,
        /// <summary>
        /// Divider by 64, data rate = reference clock frequency / 64.
        /// </summary>
        FWOPTFLAG_LRDiv64 = 0x20,
        /// <summary>
        /// Divider by 128, data rate = reference clock frequency / 128.
        /// </summary>
        FWOPTFLAG_LRDiv128 = 0x40,
    }
    #endregion Enums
    #region Internal
    internal interface ITransceiver
    {
        ADAPTERTYPEVALUES DetectAdapter();

        DAUGHTERCARDVALUES DetectDaughterCard();

        Trans_Info ReadTransceiverInfo(int transNum);

        /// <summary>
        /// The pages array and numberOfPages are passed separately, so the count must not exceed
        /// the array length.
        /// </summary>
        ushort[] GetMSAValues(PAGE[] pages, byte numberOfPages);

        bool SetTX_OutputDisable(int channel, bool Status);

        bool SetTX_DataPathDeInit(int channel, bool Status);

        bool SetTX_ForceSquelch(int channel, bool Status);

        bool SetTX_SquelchDisable(int channel, bool Status);

        bool SetTX_PolarityFlip(int channel, bool Status);

        bool SetTX_InputEqualization(int channel, int value);

        TransceiverConfigurationSettings GetActiveTransceiverConfig();

        bool SetRX_OutputDisable(int channel, bool Status);

        bool SetRX_SquelchDisable(int channel, bool Status);

        bool SetRX_PolarityFlip(int channel, bool Status);

        bool SetRX_OutputPreCursor(int channel, int value);

        bool SetRX_OutputPostCursor(int channel, int value);

        bool SetRX_Amplitude(int channel, RX_AMPLITUDE amplitude);

        bool SetControlPin(int transNum, HWSIGNAL_CNTRL cntrl, bool Status);

        /// <summary>
        /// Read and write take the same page, register, length, buffer and bank arguments, so they
        /// can share one addressing scheme; both report a result as bool.
        /// </summary>
        bool TransceiverRead(int transNum, ushort pageSelect, ushort registerAddress, ushort dataLength, ushort[] dataBuffer, ushort bankSelect);

        bool TransceiverWrite(int transNum, ushort pageSelect, ushort registerAddress, ushort dataLength, ushort[] dataBuffer, ushort bankSelect);
    }
    #endregion Internal
}
