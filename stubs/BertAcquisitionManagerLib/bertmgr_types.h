/*
 * STAND-IN: part of the stand-in for the instrument board's native driver
 * (BertAcquisitionManagerLib), which drives a device that cannot be had here.
 * These are the structs that cross the boundary, declared byte for byte as
 * IXROREL.BERT2 marshals them (sequential layout, natural alignment,
 * MarshalAs I1 bools as one byte).
 */
#ifndef BERTMGR_TYPES_H
#define BERTMGR_TYPES_H

#include <stdint.h>

#define MAXCH 16

typedef uint8_t bool8;
/* Mono marshals each element of a bool[] ByValArray as four bytes, ArraySubType I1 or not. */
typedef int32_t abool;

typedef enum {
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
} status_t;

enum { SIG_PAM4 = 0, SIG_NRZ = 1 };
enum { PAT_USERDEFINED = 10, PAT_AUTODETECT = 20 };
enum { FEC_DISABLED = -1 };

typedef struct {
    int32_t mainTap, postEmphasis, preEmphasis, innerLevel, outterLevel, scalingLevel;
    int32_t taps[21];
} AdvancedAmplitude;

typedef struct { int32_t min, max, calMode; } AmpRange;

typedef struct { uint64_t Pattern; uint8_t Repetition; } FixedPatternDefinition;
typedef struct { FixedPatternDefinition Pattern1, Pattern2; } UserDefinedPatternDefinition;
typedef struct { uint64_t Pattern[2]; uint8_t Repetition; } FixedPatternDoubleDefinition;
typedef struct { FixedPatternDoubleDefinition Pattern1, Pattern2; } UserDefinedPatternDoubleDefinition;

typedef struct {
    double NoiseLinerate;
    bool8 NoiseStatus;
    abool NoiseChannelEnabled[MAXCH];
    int32_t NoiseLevel[MAXCH];
    int32_t txPatternNoise[MAXCH];
    double burstRate[MAXCH];
} NoiseSettings;

typedef struct {
    double linerate;
    int32_t eyemode;
    bool8 grayMaping, preCoding, chipMode;
    int32_t clockSource, clockType, divider;
    bool8 FEC;
    int32_t FECMode, FECPattern, TapsMode;
    bool8 IEEEMode;
    abool allTaps[21];
    int32_t txPattern[MAXCH], rxPattern[MAXCH];
    abool txInvert[MAXCH], rxInvert[MAXCH], txEnable[MAXCH], rxEnable[MAXCH];
    int32_t amplitude[MAXCH];
    AdvancedAmplitude advancedAmplitude[MAXCH];
    AmpRange amplitudeRange[MAXCH];
    int32_t errorModes[MAXCH];
    uint8_t duration[MAXCH], gap[MAXCH];
    abool errorState[MAXCH];
    int32_t DSPmode[MAXCH];
    bool8 calIsValid;
    NoiseSettings noise;
    bool8 ShallowLoopback;
    uint16_t FECLinks;
    UserDefinedPatternDefinition UserDefinedPattern[MAXCH];
    UserDefinedPatternDoubleDefinition UserDefinedPatternDouble[MAXCH];
    int32_t AFE_Trim;
    bool8 FECAvailability;
    int32_t vegaDivider, CDRDivider, CDRSource;
    int32_t CTLE[MAXCH];
    bool8 PMEnabled, PMRJEnabled;
    uint16_t PMAmplitude, PMamplitude_ps;
    uint64_t PMFrequency;
    uint16_t PMRJAmplitude, PMShifter, PRBSAmplitude, PMSwing, PMPattern;
    bool8 FMEnabled, FMRJEnabled;
    uint16_t FMAmplitude, FMamplitude_ps;
    uint64_t FMFrequency;
    uint16_t FMRJAmplitude, FMShifter;
    bool8 FixedEQ, JTOLavailibility, isExternal100, PCIEavailibility;
} ConfigurationSettings;

typedef struct {
    int32_t Pattern;
    bool8 Invert, Enable;
    AdvancedAmplitude advancedAmplitude;
    int32_t approxAmp;
    int32_t errorModes;
    uint8_t duration, gap;
    bool8 errorState, IsContinuous;
    double NoiseLinerate;
    bool8 NoiseStatus, NoiseChannelEnabled;
    int32_t NoiseLevel;
    double actualBurst, burstRate;
    int32_t txPatternNoise, NoiseeyeMode;
    UserDefinedPatternDefinition NoiseUserDefinedPattern, UserDefinedPattern;
    bool8 isAdvanced;
    double errorRate, actualErrorRate;
    int32_t amplitude;
} ConfigurationSettingForAllTX;

typedef struct {
    int32_t Pattern;
    bool8 Invert, Enable;
    int32_t DSPmode, CTLEvalue, VGAgain;
} ConfigurationSettingForAllRX;

typedef struct {
    int32_t pattern;
    bool8 invert;
    uint64_t userDefined[2];
    int32_t repetition;
} PatternConfig;

typedef struct { int32_t pattern; uint8_t gap, duration; } ErrorStruct;

typedef struct {
    uint16_t deviceID, hardwareRev;
    uint32_t firmwareRev;
    uint16_t silabRev;
    uint32_t ipAddress, Mask, Gateway;
    uint64_t MAC;
    uint8_t serialNumber[10];
    bool8 bootloader_flag, isAdapterMode;
    int32_t adapterType;
} BoardInfo;

typedef struct {
    char SaveConfig[256], SaveBathtub[256], SaveEye[256];
    bool8 SaveBathtubEnable, SaveEyeEnable;
} InstanceParams;

typedef struct {
    int32_t channel;
    double Time;
    uint64_t ToTalBitCount, BitCount, ErrorCount, AccumulatedErrorCount;
    uint64_t ErrorCount_MSB, AccumulatedErrorCount_MSB, ErrorCount_LSB, AccumulatedErrorCount_LSB;
    double BER_Interval, BER_Realtime, BER_MSB_Interval, BER_MSB_Realtime, BER_LSB_Interval, BER_LSB_Realtime;
} BERData;

typedef struct {
    uint64_t counts[6];
    double rates[3];
    uint64_t cw[3];
    double cwRate;
    uint64_t accumulated[5];
    double averaged[3];
    uint64_t accumulatedCw[3];
    double accumulatedCwRate;
} RealFECData;

typedef struct {
    uint64_t symbolCount[12];
    uint64_t correctedBitError, blockCount, saturatedSymbolError;
    uint64_t accumulatedSymbolCount[12];
    uint64_t accumulatedCorrectedBitError, accumulatedBlockCount, accumulatedSaturatedSymbolError;
} EmulatorFECData;

typedef struct {
    int32_t nSymbols;
    uint32_t InstantSER[31];
    uint64_t AccumulatedSER[31];
} SERData;

typedef struct { double ber, amplitude, frequency, margin, result; } JtolData;
typedef struct { double ber, noise, margin, result; } ItolData;

typedef struct {
    BERData berData;
    RealFECData realFecData;
    EmulatorFECData emulatorFecData;
    SERData vegaFecData;
    JtolData jtolData;
    ItolData itolData;
} MeasurementsData;

typedef struct {
    int32_t channel;
    uint32_t values[256];
} HistogramData;

typedef struct {
    abool TX_OutputDisable[MAXCH], TX_DataPathDeInit[MAXCH], TX_ForceSquelch[MAXCH];
    abool TX_SquelchDisable[MAXCH], TX_PolarityFlip[MAXCH];
    int32_t TX_InputEqualization[MAXCH];
    abool RX_OutputDisable[MAXCH], RX_SquelchDisable[MAXCH], RX_PolarityFlip[MAXCH];
    int32_t RX_PreCursor[MAXCH], RX_PostCursor[MAXCH], RX_AMPLITUDE[MAXCH];
    int32_t CMISMode, LineMode;
} TransceiverConfigurationSettings;

#endif
