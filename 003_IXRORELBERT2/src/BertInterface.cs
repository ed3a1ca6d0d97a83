/*
 * Defines the shared vocabulary for talking to a BERT board: enums for module control signals,
 * firmware option indices, per-channel bit masks, DSP and FEC modes, and device technologies. It
 * also defines structs whose MarshalAs attributes fix their native binary layout, plus two
 * interfaces, IBERT for connection, status and measurement reads and IConfigurator for setting
 * board parameters. Almost every IConfigurator setter takes an applyConfig flag, while
 * commitConfig and applyConfiguration take none. The interfaces declare no required call order, so
 * sequencing is left to their implementations.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace IXROREL.BERT2
{
    #region Enums

    /// <summary>
    /// Members carry no explicit values, so they are numbered by position: the QDD group is 0 to 4,
    /// the QSFP group 5 to 9 and the OSFP group 10 to 13. Inserting or reordering a member shifts
    /// every later value.
    /// </summary>
    public enum HWSIGNAL_CNTRL
    {
        HWSIGNAL_CNTRL_QDD_MODSEL_L, HWSIGNAL_CNTRL_QDD_RESET_L, 
        HWSIGNAL_CNTRL_QDD_INITMODE, HWSIGNAL_CNTRL_QDD_ModPrsL,
        HWSIGNAL_CNTRL_QDD_IntL,
        HWSIGNAL_CNTRL_QSFP_MODSEL_L, HWSIGNAL_CNTRL_QSFP_RESET_L, 
        HWSIGNAL_CNTRL_QSFP_LPMODE, HWSIGNAL_CNTRL_QSFP_ModPrsL, 
        HWSIGNAL_CNTRL_QSFP_IntL,
         
        HWSIGNAL_CNTRL_OSFP_LPWn, HWSIGNAL_CNTRL_OSFP_RSTn,
        HWSIGNAL_CNTRL_OSFP_PRSn, HWSIGNAL_CNTRL_OSFP_INTn
    };

    /// <summary>
    /// The -1 member is a sentinel that can never collide with a real card index, which starts at
    /// 0.
    /// </summary>
    public enum DAUGHTERCARDVALUES
    {
        DAUGHTERTYPE_UNKNOWN = -1,
        DAUGHTERTYPE_OSFP = 0,
        DAUGHTERTYPE_QDD = 1,
    };
    /// <summary>
    /// Every member has an explicit value and the values run without gaps from 0 to 64, so each
    /// name stays pinned to its index even if lines are moved. The five Reserved entries hold 48 to
    /// 52 so that the entries after them keep their indices.
    /// </summary>
    public enum FWOPTIONS
    {
        FWOPT_CTLE = 0,
        FWOPT_SNR = 1,
        FWOPT_Userdefinedpattern = 2,
        FWOPT_ChipSetup = 3,
        FWOPT_ChannelMapping = 4,
        FWOPT_DFEavailability = 5,
        FWOPT_ClockOUT = 6,
        FWOPT_MonitorClock_dividers_lowrate = 7,
        FWOPT_MonitorClock_dividers_highrate = 8,
        FWOPT_ExternalClock = 9,
        FWOPT_Histogram = 10,
        FWOPT_FFEtaps = 11,
        FWOPT_FEC = 12,
        FWOPT_DFE = 13,
        FWOPT_EyeContour = 14,
        FWOPT_HorizontalBathtub = 15,
        FWOPT_VerticalBathtub = 16,
        FWOPT_BER = 17,
        FWOPT_FIR = 18,
        FWOPT_TXlock = 19,
        FWOPT_SupportedTXPatterns = 20,
        FWOPT_SupportedRXPatterns = 21,
        FWOPT_TXinvert = 22,
        FWOPT_FECtype = 23,
        FWOPT_FEClink = 24,
        FWOPT_RXinvert = 25,
        FWOPT_XTavailability = 26,
        FWOPT_XTChipType = 27,
        FWOPT_XTSupportedTXPatterns = 28,
        FWOPT_XTTapsSupported = 29,
        FWOPT_XTSwing = 30,
        FWOPT_FEC_NRZ_LOW = 31,
        FWOPT_FEC_PAM_LOW = 32,
        FWOPT_FEC_NRZ_HIGH = 33,
        FWOPT_FEC_PAM_HIGH = 34,
        FWOPT_RefClkLowRateDividers = 35,
        FWOPT_RefClkHighRateDividers = 36,
        FWOPT_NRZErrorInsertion = 37,
        FWOPT_PAMErrorInsertion = 38,
        FWOPT_ShallowLoopback = 39,
        FWOPT_PAMAvailability = 40,
        FWOPT_Adapter_FW_rev = 41,
        FWOPT_Adapter_HW_rev = 42,
        FWOPT_Adapter_Type_Support = 43,
        FWOPT_Adapter_Monitor_Availability = 44,
        FWOPT_Adapter_Voltage_Monitor_Availability = 45,
        FWOPT_Adapter_Current_Monitor_Availability = 46,
        FWOPT_Adapter_Temperature_Monitor_Availability = 47,
        FWOPT_Reserved1 = 48,
        FWOPT_Reserved2 = 49,
        FWOPT_Reserved3 = 50,
        FWOPT_Reserved4 = 51,
        FWOPT_Reserved5 = 52,
        FWOPT_Transceiver_Maximum_Sequential_Read = 53,
        FWOPT_Transceiver_Maximum_Sequential_Write = 54,
        FWOPT_CDR_Channel_Source_Availability = 55,
        FWOPT_VEGA_Chip_Divider_Availability = 56,
        FWOPT_CDR_Divider = 57,
        FWOPT_VGA_AVAILIBILTY = 58,
        FWOPT_ALB_TYPE = 59,
        FWOPT_ALB_RATES = 60,
        FWOPT_ALB_VGA_GAIN_SET_Availability = 61,
        FWOPT_ALB_POWER_SPOT_Availibility = 62,
        FWOPT_ALB_PWM_SPOT_Count = 63,
        FWOPT_ALB_STATIC_SPOT_Count = 64,      
    };

    /// <summary>
    /// Its only flag is 2, bit 1 of the option word, so bit 0 carries no meaning in this enum.
    /// </summary>
    public enum ExternalClockFLAGS
    {
        FWOPTFLAG_ExternalClk = 2
    };

    /// <summary>
    /// Channel n maps to bit n-1, so eight channels fit in one byte. For example, channels 1 and 3
    /// together give 1 | 4 = 5. The enum has no [Flags] attribute, so ToString on a combined value
    /// such as 5 prints the number rather than the member names.
    /// </summary>
    public enum HistogramFLAGS
    {
        FWOPTFLAG_HistogramCh1 = 1,
        FWOPTFLAG_HistogramCh2 = 2,
        FWOPTFLAG_HistogramCh3 = 4,
        FWOPTFLAG_HistogramCh4 = 8,
        FWOPTFLAG_HistogramCh5 = 16,
        FWOPTFLAG_HistogramCh6 = 32,
        FWOPTFLAG_HistogramCh7 = 64,
        FWOPTFLAG_HistogramCh8 = 128
    };
    
    /// <summary>
    /// Uses the same bit layout as HistogramFLAGS: channel n is value 1 &lt;&lt; (n-1), so channel
    /// 8 is 128.
    /// </summary>
    public enum FFEFLAGS
    {
        FWOPTFLAG_FFECh1 = 1,
        FWOPTFLAG_FFECh2 = 2,
        FWOPTFLAG_FFECh3 = 4,
        FWOPTFLAG_FFECh4 = 8,
        FWOPTFLAG_FFECh5 = 16,
        FWOPTFLAG_FFECh6 = 32,
        FWOPTFLAG_FFECh7 = 64,
        FWOPTFLAG_FFECh8 = 128
    };

    /// <summary>
    /// Uses the same per-channel bit layout: all eight channels set gives 255.
    /// </summary>
    public enum FECFLAGS
    {
        FWOPTFLAG_FECCh1 = 1,
        FWOPTFLAG_FECCh2 = 2,
        FWOPTFLAG_FECCh3 = 4,
        FWOPTFLAG_FECCh4 = 8,
        FWOPTFLAG_FECCh5 = 16,
        FWOPTFLAG_FECCh6 = 32,
        FWOPTFLAG_FECCh7 = 64,
        FWOPTFLAG_FECCh8 = 128
    }

    /// <summary>
    /// Uses the same per-channel bit layout: channels 2 and 4 give 2 | 8 = 10.
    /// </summary>
    public enum DFEFLAGS
    {
        FWOPTFLAG_DFECh1 = 1,
        FWOPTFLAG_DFECh2 = 2,
        FWOPTFLAG_DFECh3 = 4,
        FWOPTFLAG_DFECh4 = 8,
        FWOPTFLAG_DFECh5 = 16,
        FWOPTFLAG_DFECh6 = 32,
        FWOPTFLAG_DFECh7 = 64,
        FWOPTFLAG_DFECh8 = 128
    };

    /// <summary>
    /// Each Description attribute holds an icon name rather than display text, so whatever reads
    /// the attribute gets the image key for the state. Disabled is pinned to -1, and the rest
    /// follow implicitly as 0, 1 and 2.
    /// </summary>
    public enum DDM_STATE
    {
        [System.ComponentModel.Description("icon_ddm_disabled")]
        DDMSTATE_DISABLED = -1,
        [System.ComponentModel.Description("icon_ddm_normal")]
        DDMSTATE_NORMAL,
        [System.ComponentModel.Description("icon_ddm_warning")]
        DDMSTATE_WARNING,
        [System.ComponentModel.Description("icon_ddm_alarm")]
        DDMSTATE_ALARM,
        
    }

    /// <summary>
    /// Uses the same per-channel bit layout as the other channel flag enums.
    /// </summary>
    public enum EyeContourFLAGS
    {
        FWOPTFLAG_EyeContourCh1 = 1,
        FWOPTFLAG_EyeContourCh2 = 2,
        FWOPTFLAG_EyeContourCh3 = 4,
        FWOPTFLAG_EyeContourCh4 = 8,
        FWOPTFLAG_EyeContourCh5 = 16,
        FWOPTFLAG_EyeContourCh6 = 32,
        FWOPTFLAG_EyeContourCh7 = 64,
        FWOPTFLAG_EyeContourCh8 = 128
    };

    /// <summary>
    /// Uses the same per-channel bit layout: channel 5 alone is 16.
    /// </summary>
    public enum HorizontalBathtubFLAGS
    {
        FWOPTFLAG_HorizontalBathtubCh1 = 1,
        FWOPTFLAG_HorizontalBathtubCh2 = 2,
        FWOPTFLAG_HorizontalBathtubCh3 = 4,
        FWOPTFLAG_HorizontalBathtubCh4 = 8,
        FWOPTFLAG_HorizontalBathtubCh5 = 16,
        FWOPTFLAG_HorizontalBathtubCh6 = 32,
        FWOPTFLAG_HorizontalBathtubCh7 = 64,
        FWOPTFLAG_HorizontalBathtubCh8 = 128
    };
    
    /// <summary>
    /// Uses the same per-channel bit layout as the other channel flag enums.
    /// </summary>
    public enum FIRFLAGS
    {
        FWOPTFLAG_FIRCh1 = 1,
        FWOPTFLAG_FIRCh2 = 2,
        FWOPTFLAG_FIRCh3 = 4,
        FWOPTFLAG_FIRCh4 = 8,
        FWOPTFLAG_FIRCh5 = 16,
        FWOPTFLAG_FIRCh6 = 32,
        FWOPTFLAG_FIRCh7 = 64,
        FWOPTFLAG_FIRCh8 = 128
    };
    
    /// <summary>
    /// Members are numbered implicitly from 0 to 15 in declaration order. This order does not match
    /// the bit order of DFEOptionsFLAGS: DFE1 is 4 here but 256 there. So converting between the
    /// two enums cannot rely on position.
    /// </summary>
    public enum DSPMODE
    {
        POR_DSP_MODE_SLC1,
        POR_DSP_MODE_SLC1_LDEQ,
        POR_DSP_MODE_SLC1_RC_SLC2,
        POR_DSP_MODE_SLC1_RC_LDEQ,
        POR_DSP_MODE_DFE1,
        POR_DSP_MODE_SLC1_BWE_SLC2,
        POR_DSP_MODE_SLC1_BWE_RC_SLC2,
        POR_DSP_MODE_DFE1_RC_DFE2,
        POR_DSP_MODE_SLC1_MPICAN_SLC2,
        POR_DSP_MODE_SLC1_MPICAN_LDEQ,
        POR_DSP_MODE_SLC1_RC_MPICAN_SLC2,
        POR_DSP_MODE_SLC1_RC_MPICAN_LDEQ,
        POR_DSP_MODE_DFE1_BWE_DFE2,
        POR_DSP_MODE_DFE1_MPICAN_DFE2,
        POR_DSP_MODE_DFE1_BWE_RC_DFE2,
        POR_DSP_MODE_DFE1_RC_MPICAN_DFE2
    };
    
    /// <summary>
    /// Holds one bit per mode, from bit 0 (1) to bit 11 (2048). Modes containing BWE have no bit
    /// here, so a mask of these flags cannot express them.
    /// </summary>
    public enum DFEOptionsFLAGS
    {
        FWOPTFLAG_SLC1 = 1,
        FWOPTFLAG_SLC1_LDEQ = 2,
        FWOPTFLAG_SLC1_RC_SLC2 = 4,
        FWOPTFLAG_SLC1_RC_LDEQ = 8,
        FWOPTFLAG_SLC1_MPICAN_SLC2 = 16,
        FWOPTFLAG_SLC1_MPICAN_LDEQ = 32,
        FWOPTFLAG_SLC1_RC_MPICAN_SLC2 = 64,
        FWOPTFLAG_SLC1_RC_MPICAN_LDEQ = 128,
        FWOPTFLAG_DFE1 = 256,
        FWOPTFLAG_DFE1_RC_DFE2 = 512,
        FWOPTFLAG_DFE1_MPICAN_DFE2 = 1024,
        FWOPTFLAG_DFE1_RC_MPICAN_DFE2 = 2048,
    
    };
    
    /// <summary>
    /// SIMLTANEOUS is 3, the OR of the two type bits (1 | 2), and SINGULAR is 0, no bit set. So the
    /// names describe combinations of the two flags rather than additional bits.
    /// </summary>
    public enum FECtypeFLAGS
    {
        FWOPTFLAG_HWbasedFEC = 1,
        FWOPTFLAG_EmulatorbasedFEC = 2,
        /// <summary>
        /// Only one FEC kind at a time.
        /// </summary>
        SINGULAR = 0,
        /// <summary>
        /// Both FEC kinds at once.
        /// </summary>
        SIMLTANEOUS = 3
    };

    /// <summary>
    /// USERCONFIG is 3, the OR of FWOPTFLAG_FEClink and FWOPTFLAG_FECperChannel, and AUTOCONFIG is
    /// 0, no bit set.
    /// </summary>
    public enum FEClinkFLAGS
    {
        FWOPTFLAG_FEClink = 1,
        FWOPTFLAG_FECperChannel = 2,
        /// <summary>
        /// The links are set up by the board alone.
        /// </summary>
        AUTOCONFIG = 0,
        /// <summary>
        /// The user chooses one link or per channel.
        /// </summary>
        USERCONFIG = 3
    };

    /// <summary>
    /// Values fall in three numbered bands with gaps: 0 to 11, 20 to 26 and 40 to 51, plus -1 for
    /// disabled. Code that loops over a numeric range will therefore hit undefined values. Several
    /// Description strings differ only by a trailing space, such as "100G Line KP4" and "100G Line
    /// KP4 ". This keeps them distinct, so any lookup by description text must match the exact
    /// string, spaces included.
    /// </summary>
    [Serializable]
    public enum FECMODE
    {
        [System.ComponentModel.Description("FEC DISABLED")]
        FEC_DISABLED = -1,
        [System.ComponentModel.Description("400G Line KP4")]
        FEC_400G_KP8_TO_KP4 = 0,
        [System.ComponentModel.Description("200G Line KP2")]
        FEC_200G_KP4_TO_KP2 = 1,
        [System.ComponentModel.Description("200G Line KP4 ")]
        FEC_200G_KP4_TO_KP4 = 2,
        [System.ComponentModel.Description("100G Line KP1")]
        FEC_100G_KP2_TO_KP1 = 3,
        [System.ComponentModel.Description("100G Line KP4")]
        FEC_100G_KP4_TO_KP4 = 4,
        [System.ComponentModel.Description("100G Line KP2")]
        FEC_100G_KP4_TO_KP2 = 5,
        [System.ComponentModel.Description("100G Line KR1")]
        FEC_100G_PCS4_TO_KR1 = 6,
        [System.ComponentModel.Description("50G Line KP1")]
        FEC_50G_KP1_TO_KP1 = 7,
        [System.ComponentModel.Description("50G Line KP2")]
        FEC_50G_KP2_TO_KP2 = 8,
        [System.ComponentModel.Description("50G Line KR1")]
        FEC_50G_KR2_TO_KR1 = 9,
        [System.ComponentModel.Description("25G Line KR1")]
        FEC_25G_KR1_TO_KR1 = 10,
        [System.ComponentModel.Description("25G Line KP1")]
        FEC_25G_KP1_TO_KP1 = 11,
        [System.ComponentModel.Description("50G Line KS")]
        FEC_50G_KS = 20,
        [System.ComponentModel.Description("50G Line KR")]
        FEC_50G_KR = 21,
        [System.ComponentModel.Description("50G Line KP")]
        FEC_50G_KP = 22,
        [System.ComponentModel.Description("100G Line KR ")]
        FEC_100G_KR = 23,
        [System.ComponentModel.Description("100G Line KP")]
        FEC_100G_KP = 24,
        [System.ComponentModel.Description("200G Line KP")]
        FEC_200G_KP = 25,
        [System.ComponentModel.Description("400G Line KP")]
        FEC_400G_KP = 26,
        [System.ComponentModel.Description("25G Line FC")]
        FEC_25G_FC = 40,
        [System.ComponentModel.Description("25G Line KR4")]
        FEC_25G_KR4 = 41,
        [System.ComponentModel.Description("25G Line KP4")]
        FEC_25G_KP4 = 42,
        [System.ComponentModel.Description("50G Line FC")]
        FEC_50G_FC = 43,
        [System.ComponentModel.Description("50G Line KR4")]
        FEC_50G_KR4 = 44,
        [System.ComponentModel.Description("50G Line KP4")]
        FEC_50G_KP4 = 45,
        [System.ComponentModel.Description("100G Line FC")]
        FEC_100G_FC = 46,
        [System.ComponentModel.Description("100G Line KR4")]
        FEC_100G_KR4 = 47,
        [System.ComponentModel.Description("100G Line KP4 ")]
        FEC_100G_KP4 = 48,
        [System.ComponentModel.Description("200G Line FC")]
        FEC_200G_FC = 49,
        [System.ComponentModel.Description("200G Line KR4")]
        FEC_200G_KR4 = 50,
        [System.ComponentModel.Description("200G Line KP4")]
        FEC_200G_KP4 = 51
    };

    /// <summary>
    /// FEC_Disabled is -1 and has no Description, so anything that reads the attribute gets nothing
    /// for it. The described members follow implicitly as 0, 1 and 2.
    /// </summary>
    public enum FECPATTERN
    {
        FEC_Disabled = -1,
        [System.ComponentModel.Description("Idle")]
        FEC_Idle,
        [System.ComponentModel.Description("Local Fault")]
        FEC_Local_Fault,
        [System.ComponentModel.Description("Remote Fault")]
        FEC_Remote_Fault,
    };
    
    /// <summary>
    /// Members are numbered implicitly: the original nine are 0 to 8, the later additions start at
    /// DFB_1490nm = 9, and Reserved ends at 16. New members should go after the existing ones to
    /// keep these values.
    /// </summary>
    public enum DEVICE_TECHNOLOGY
    {
        DEVICE_TECHNOLOGY_VCSEL_850nm,
        DEVICE_TECHNOLOGY_VCSEL_1310nm,
        DEVICE_TECHNOLOGY_VCSEL_1550nm,
        DEVICE_TECHNOLOGY_FP_1310nm,
        DEVICE_TECHNOLOGY_DFB_1310nm,
        DEVICE_TECHNOLOGY_DFB_1550nm,
        DEVICE_TECHNOLOGY_EML_1310nm,
        DEVICE_TECHNOLOGY_EML_1550nm,
        DEVICE_TECHNOLOGY_Copper_or_others,

        DEVICE_TECHNOLOGY_DFB_1490nm,
        DEVICE_TECHNOLOGY_Copper_Cable_Unequalized,
        DEVICE_TECHNOLOGY_Copper_Cable_Passive_Equalized,
        DEVICE_TECHNOLOGY_Copper_Cable_near_and_far_end_equalizers,
        DEVICE_TECHNOLOGY_Copper_Cable_far_end_equalizers,
        DEVICE_TECHNOLOGY_Copper_Cables_near_end_equalizer,
        DEVICE_TECHNOLOGY_Copper_Cable_linear_active_equalizer,
        DEVICE_TECHNOLOGY_Reserved
    };

    #endregion
    #region Structs
    /// <summary>
    /// This is a struct, but most members are Lists or arrays, so copying an instance copies only
    /// the references, and the copies share the same collections. A default instance has every
    /// collection null until it is filled.
    /// </summary>
    public struct FWOptionsDetails
    {
        public bool CTLEAvailability;           // Y / N
        public List<PATTERN> SupportedTXPatterns;       // 'ALTERNATION_65535_0', 'DC_BALANCE_PRBS31', 'PRBS31'....
        public List<PATTERN> SupportedRXPatterns;       // 'ALTERNATION_65535_0', 'DC_BALANCE_PRBS31', 'PRBS31'....
        public List<int> HighRateDividers;            // 8, 10, 16, 20
        public List<int> LowRateDividers;             // 32, 40, 64, 80
        public bool[] EyeMode;                 // NRZ /PAM
        public bool GrayCoding;                 // Y /N
        public bool[] DSPAvailability;          // Y /N
        public List<DSPMODE> DSPmodes;                   // Ch.Setup, DSPmode
        public bool ExternalClockAvailability;  // Y / N
        public List<CLOCKMODE> ClockModes;              // INTERNAL, FINE, COARSE, INDEPT   clockmode
        public List<int> HistogramAvailableChannels;
        public List<int> FFETapsAvailableChannels;     // FFEtaps availablechannel
        public List<int> SupportedRXInvert;
        public List<int> SupportedTXInvert;
        /// <summary>
        /// Can hold the combined values SINGULAR (0) and SIMLTANEOUS (3), as well as the single
        /// bits.
        /// </summary>
        public FECtypeFLAGS FECType;                           // HWbased / Emulation
        /// <summary>
        /// Like FECType, can hold AUTOCONFIG (0) or USERCONFIG (3) besides the single bits.
        /// </summary>
        public FEClinkFLAGS FECLink;                           // FEC link / FEC per channel
        public List<int> FECChannels;                          // FEC per channel
        public List<int> BERChannels;
        public bool[] SNRAvailability;          // SNR per channel
        public List<ERRORPATTERN> SupportedNRZErrorInsertions;      // 'ONE_ERROR ', 'ALTERNATE_ONE_ERROR ', 'ALL_ERROR ', 'ALTERNATE_ALL_ERROR '
        public List<ERRORPATTERN> SupportedPAMErrorInsertions;      // 'SYMBOL_ERROR ', 'GRAY_ERROR ', 'MAX_ERROR ', 'NON_ADJ_ERROR '
        public List<double> SupportedRefClkLowRateDividers;
        public List<double> SupportedRefClkHighRateDividers;
        public bool CrosstalkAvailability;      // Y / N
        public List<XTChipTypeFLAGS> CrosstalkChipTypes;
        public List<PATTERN> CrosstalkSupportedTXPatterns; // 'DC_BALANCE_0x02','PRBS31_DC_BALANCE'
        public bool[] CrosstalkSupportedTaps;    //NO_EQ / EQ_0 / EQ_1 / EQ_2 / EQ_3
        /// <summary>
        /// A single value whose valid span depends on the modulation, per the ranges in the
        /// trailing comment.
        /// </summary>
        public int CrosstalkSwing;         // 400~800 NRZ / 1200~1600 PAM
        public List<FECMODE> SupportedLowNRZFECModes;
        public List<FECMODE> SupportedLowPAMFECModes;
        public List<FECMODE> SupportedHighNRZFECModes;
        public List<FECMODE> SupportedHighPAMFECModes;
        public bool shallowLoopbackAvailability;     // Y / N
        /// <summary>
        /// Although commented as yes or no, it is stored as a ulong rather than a bool.
        /// </summary>
        public ulong  PAMAvailability;              // Y / N
        public ulong Adapter_FWRev;
        public ulong Adapter_HWRev;
        public List<ADAPTERTYPEVALUES> SupportedAdapters;
        public List<ADAPTER_MONITOR> AdapterMonitorAvailability;
        public List<ADAPTER_VOLTAGE_CURRENT_MONITOR> AdapterVoltageMonitorAvailability;
        public List<ADAPTER_VOLTAGE_CURRENT_MONITOR> AdapterCurrentMonitorAvailability;
        public ulong AdapterTemperatureMonitorAvailability;
        public ulong TransceiverMaximumSequentialRead;
        public ulong TransceiverMaximumSequentialWrite;
        public List<int> CDRDividers;
        public List<int> CDRChannelSource;
        public ulong VGAavailibility;
        public ulong ALBtype;
        public ulong ALBratesfixed;
        public ulong ALBVgaSetAvailability;
    };

    /// <summary>
    /// The pattern is marshaled as a 4-byte integer, followed by two single-byte fields in
    /// declaration order. Under default sequential layout the struct pads from 6 to 8 bytes, so the
    /// native side must expect that padding.
    /// </summary>
    public struct ErrorStruct {

        [MarshalAs(UnmanagedType.I4)]
        public ERRORPATTERN pattern;
        public byte gap;
        public byte duration;
    };

    /// <summary>
    /// Marshals an 8-byte pattern followed by a 1-byte repetition count. Under default packing the
    /// struct is padded so its size is a multiple of the 8-byte alignment.
    /// </summary>
    public struct FixedPatternDefinition {
        [MarshalAs(UnmanagedType.U8)]
        public ulong Pattern;
        [MarshalAs(UnmanagedType.U1)]
        public byte Repetition;
    };

    /// <summary>
    /// The 128-bit counterpart of FixedPatternDefinition: the pattern as two 64-bit words, then
    /// the one-byte repetition.
    /// </summary>
    public struct FixedPatternDoubleDefinition {
        /// <summary>
        /// ByValArray with SizeConst = 2 embeds exactly two 64-bit words inline instead of a
        /// pointer, so the managed array should be allocated with two elements before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U8)]
        public ulong[] Pattern;
        [MarshalAs(UnmanagedType.U1)]
        public byte Repetition;
    };

    /// <summary>
    /// The I1 attributes marshal each bool as one byte instead of the 4-byte default. With default
    /// packing, the two bools take offsets 0 and 1, FMAmplitude offset 2, FMFrequency aligns to
    /// offset 8, FMRJAmplitude sits at 16 and FMShifter at 18, and the struct pads to 24 bytes.
    /// Reordering fields changes this layout.
    /// </summary>
    public struct FrequencyModulationParams
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool FMEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool FMRJEnabled;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FMAmplitude;
        [MarshalAs(UnmanagedType.U8)]
        public ulong FMFrequency;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FMRJAmplitude;
        [MarshalAs(UnmanagedType.U2)]
        public ushort FMShifter;
    };
    #endregion
    
    /// <summary>
    /// Declared internal, so only its own assembly can see or implement it, unlike the public
    /// IConfigurator.
    /// </summary>
    internal interface IBERT
    {
        /// <summary>
        /// Reports success as a bool rather than by throwing, so callers must check the result.
        /// </summary>
        bool Connect(string address);
        bool Disconnect();
        bool InitializeInstance(InstanceParams m_params);
        BoardInfo GetBoardInformation();
        ushort ReadBoardID();
        double GetClockOut();
        bool GetGrayCoding();
        bool GetTxStatus(int channel);
        bool GetRxStatus(int channel);
        /// <summary>
        /// Takes a ushort for a group of channels, while the status reads take a single int
        /// channel.
        /// </summary>
        void StartBERCaptureLoop(ushort channels);
        MeasurementsData[] GetAvailableBERData();
        void StopBER();
        /// <summary>
        /// Returns an array for a ushort group of channels. The capture and read pair below splits
        /// the same work into a capture call and per-channel reads.
        /// </summary>
        HistogramData[] GetHistogramData(ushort channels);
        ushort CaptureHistogramData(ushort channels);
        HistogramData ReadHistogramData(int channel);
        /// <summary>
        /// The applyConfig argument matches the flag used by the IConfigurator setters.
        /// </summary>
        FWOptionsDetails ReadFWoption(bool applyConfig);


    };

    /// <summary>
    /// Most members stage or apply one setting, with applyConfig choosing per call. commitConfig
    /// and applyConfiguration take no flag. Several setters return bool or a numeric value instead
    /// of void, so callers must read the result to learn what happened.
    /// </summary>
    public interface IConfigurator
    {
        ConfigurationSettings GetActiveConfiguration();
        /// <summary>
        /// Replaces the whole settings object in one call, as opposed to the per-field setters
        /// below.
        /// </summary>
        void SetActiveConfiguration(ConfigurationSettings config, bool applyConfig);
        void applyConfiguration();
        /// <summary>
        /// Takes an array of rates rather than one value. SetNoiseLinerate follows the same shape.
        /// </summary>
        void setLineRate(double[] linerate, bool applyConfig);
        void setTXPattern(int channel, PatternConfig TXPattern, bool applyConfig);
        void setRXPattern(int channel, PatternConfig RXPattern, bool applyConfig);
        void setEyeMode(SIGMODULATION eyeMode, bool applyConfig);
        void setClockSource(CLOCKSOURCE source, bool applyConfig, double fin);
        void setAmplitude(int channel, int amplitude, bool applyConfig);
        /// <summary>
        /// Unlike the plain setAmplitude, it takes an AdvancedAmplitude and returns an int.
        /// </summary>
        int setAdvancedAmplitude(int channel, AdvancedAmplitude amplitude, bool applyConfig);
        void setMainTap(int channel, int mainTap, bool applyConfig);
        void setPreEmphasis(int channel, int preEmphasis, bool applyConfig);
        void setPostEmphasis(int channel, int postEmphasis, bool applyConfig);
        void setInnerEyeLevel(int channel, int innerEye, bool applyConfig);
        void setOutterEyeValue(int channel, int outterEye, bool applyConfig);
        void setScalingLevel(int channel, int scaling, bool applyConfig);
        void setGrayCoding(bool enable, bool applyConfig);
        void setFECMode(FECMODE mode, FECPATTERN pattern, bool applyConfig);
        bool RXEnable(int channel, bool Status);
        bool TXEnable(int channel, bool Status);
        void commitConfig();
        void SetClockMode(CLOCKMODE clockMode, bool applyConfig);
        void SetDivider(int divider, bool applyConfig);
        /// <summary>
        /// Returns a double instead of void, so the caller receives a value back from the call.
        /// SetNoiseBurstRate follows the same pattern.
        /// </summary>
        double SetErrorRate(int channel, double rate, bool applyConfig);
        void SetErrorPattern(int channel, ErrorStruct error, bool applyConfig);
        void StopErrorInsertion(int channel, bool applyConfig);
        void setTapsMode(TAPSMODE mode, bool applyConfig);
        void setDSPMode(int channel, DSPMODE DSPmode, bool applyConfig);
        bool SetNoiseLinerate(double[] linerate, bool applyConfig);
        bool EnableNoise(int channel, bool enable, bool applyConfig);
        /// <summary>
        /// The level is an int in millivolts, as the trailing comment says. The call returns bool
        /// rather than throwing.
        /// </summary>
        bool SetNoiseLevel(int channel, int NoiseLevel, bool applyConfig);              // In Millivolt
        bool SetNoiseTxPattern(int channel, PatternConfig txPattern, bool applyConfig);
        bool SetShallowLoopback(bool enable, bool applyConfig);
        bool SetNoiseStatus(bool enable, bool applyConfig);
        /// <summary>
        /// Besides the channel group and applyConfig, it takes a SkipReset flag, the only setter
        /// here with one.
        /// </summary>
        void ConfigureFECLinks(ushort channels, bool SkipReset, bool applyConfig);
        bool SetUserDefinedPattern(int channel, UserDefinedPatternDefinition txPattern, bool applyConfig);
        bool SetUserDefinedPatternDouble(int channel, UserDefinedPatternDoubleDefinition txPatternDouble, bool applyConfig);
        bool SetAFETrim(AFETRIM_OPT value, bool applyConfig);
        double SetNoiseBurstRate(int channel, double burstRate, bool applyConfig);
        /// <summary>
        /// SetCDRsource and SetCDRdivider take no applyConfig flag, unlike most setters.
        /// </summary>
        void SetCDRsource(int option);
        void SetCDRdivider(int divider);
        void SetCTLE(int channel, int CTLE, bool applyConfig);
        /// <summary>
        /// Like SetFrequencyModulation, it takes a bool enable plus a separate ushort SJenabled
        /// value. The parameter group that follows tunes each aspect through its own setter.
        /// </summary>
        void SetPhaseModulation(bool enable, ushort SJenabled, bool applyConfig);

        void SetPhaseModulationAmplitude(ushort amplitude, bool applyConfig);
        void SetPhaseModulationFrequency(ulong frequency, bool applyConfig);
        void SetPhaseModulationRJ(bool enable, bool applyConfig);
        void SetPhaseModulationRJAmplitude(ushort amplitude, bool applyConfig);
        void SetPhaseModulationShift(ushort shift, bool applyConfig);
        void SetPhaseModulationPRBSAmplitude(ushort prbsAmp, bool applyConfig);
        void SetPhaseModulationDataSwing(ushort swing, bool applyConfig);
        void SetPhaseModulationDataPattern(ushort pattern, bool applyConfig);
        
        void SetFrequencyModulationAmplitude(ushort amplitude, bool applyConfig);
        void SetFrequencyModulationFrequency(ulong frequency, bool applyConfig);
        void SetFrequencyModulationRJ(bool enable, bool applyConfig);
        void SetFrequencyModulationRJAmplitude(ushort amplitude, bool applyConfig);
        void SetFrequencyModulationShift(ushort shift, bool applyConfig);

        bool SetCMISMode(int status, bool applyConfig);
        /// <summary>
        /// LPmode and ResetL are ref parameters, so the implementation writes the read values into
        /// the caller's variables. The bool return reports the outcome separately.
        /// </summary>
        bool ReadLPModeandResetL(ref bool LPmode, ref bool ResetL, bool ApplyConfig);
        /// <summary>
        /// Extends the read above with ModeSel, passed by ref in the same way.
        /// </summary>
        bool ReadLPModeandResetandModSelLQDD(ref bool LPmode, ref bool ResetL, ref bool ModeSel, bool ApplyConfig);
        /// <summary>
        /// The counter comes back through the ref parameter and the outcome through the bool
        /// return.
        /// </summary>
        bool GetInsertionCounter(ref int counter, bool ApplyConfig);

        void SetFrequencyModulation(bool enable, ushort SJenabled, bool applyConfig);
        void setMonitorChannel(int channel, bool applyConfig);
        /// <summary>
        /// Takes a DAUGHTERCARD value, a different type from the DAUGHTERCARDVALUES enum declared
        /// above.
        /// </summary>
        void SetDaughterCardType(DAUGHTERCARD type, bool applyConfig);

    }
    
}
