/*
 * STAND-IN for the instrument board's native driver, BertAcquisitionManagerLib.
 * The real driver talks to a bit-error-rate test board over the network; neither
 * can be had here. This plain C library simulates one board per instance, so that
 * IXROREL.BERT2.BertAcquisitionManager runs end to end: what a caller sets is kept
 * in the instance and read back, and what the board computes (clock out, BER
 * counts, histograms, monitors, taps) is computed from that state and from the
 * time elapsed. Only the entry points that the C# code calls are exported.
 * Built with gcc into libBertAcquisitionManagerLib.so (see the README).
 */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#include "bertmgr_types.h"

#define EXPORT __attribute__((visibility("default")))
#define NPINS 14
#define NTRANS 2
#define NBANKS 4
#define NPAGES 256
#define NREGS 4096
#define NSPOTS 16
#define NCALMODES 8

/* Monitor flags, as MONITORFLAGS numbers them. */
enum {
    MON_LOS = 1, MON_DSP = 2, MON_SIGNALDETECT = 4, MON_TXLOCK = 8, MON_RXLOCK = 16,
    MON_TEMPERATURE = 32, MON_SNR = 64, MON_VOLTAGE = 128, MON_CURRENT = 256,
    MON_FFETAPS = 512, MON_XT_TXLOCK = 1024, MON_ADAPTER = 2048,
    MON_TRANSCEIVER = 4096, MON_SECOND_TRANSCEIVER = 8192
};

/* Control pins, as HWSIGNAL_CNTRL numbers them. */
enum {
    PIN_QDD_MODSEL_L = 0, PIN_QDD_RESET_L = 1, PIN_QDD_INITMODE = 2,
    PIN_QSFP_RESET_L = 6, PIN_QSFP_LPMODE = 7
};

typedef struct {
    uint8_t lower[128];
    uint8_t upper[NBANKS][NPAGES][128];
} Eeprom;

typedef struct {
    int connected;
    char address[64];
    InstanceParams params;
    BoardInfo board;
    ConfigurationSettings cfg;
    TransceiverConfigurationSettings txvr;
    Eeprom eeprom[NTRANS];
    bool8 pins[NTRANS][NPINS];
    int monitorChannel;
    double clockFin;
    int vgaEnabled[MAXCH], vgaGain[MAXCH];
    int albSpots[NSPOTS];
    int eppsEnabled, cnaLoopback;
    int daughterCard;
    uint16_t regs[NREGS];
    int monitors;
    /* error insertion, per TX channel */
    double actualErrorRate[MAXCH];
    double insertedErrors[MAXCH]; /* errors inserted so far, fractional */
    double insertionTime[MAXCH];  /* when insertedErrors was last brought up to date */
    /* BER capture loop */
    int berRunning;
    uint16_t berMask;
    double berStart;
    double berLastTime[MAXCH];
    uint64_t berLastBits[MAXCH], berLastErrors[MAXCH];
    double berErrorBaseline[MAXCH]; /* inserted errors not counted: those before the start or while unlocked */
    /* histograms */
    uint16_t histogramCaptured;
    /* calibration storage: per channel and mode */
    int calLength[MAXCH][NCALMODES];
    double calValues[MAXCH][NCALMODES][6];
    int optLength[MAXCH][NCALMODES];
    int32_t optValues[MAXCH][NCALMODES][12];
} Instance;

static double now_seconds(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static int bad_channel(int ch) { return ch < 0 || ch >= MAXCH; }

/* Bits per second on one lane: the line rate is in GBd for PAM4 (two bits a symbol), Gb/s for NRZ. */
static double bit_rate(const Instance *in)
{
    return in->cfg.linerate * 1e9 * (in->cfg.eyemode == SIG_PAM4 ? 2.0 : 1.0);
}

/* Brings a channel's count of inserted errors up to the given time. */
static void advance_insertion(Instance *in, int ch, double t)
{
    if (in->cfg.errorState[ch] && in->cfg.txEnable[ch] && t > in->insertionTime[ch])
        in->insertedErrors[ch] += in->actualErrorRate[ch] * bit_rate(in) * (t - in->insertionTime[ch]);
    in->insertionTime[ch] = t;
}

static void advance_all(Instance *in, double t)
{
    for (int ch = 0; ch < MAXCH; ch++)
        advance_insertion(in, ch, t);
}

static void put_text(uint8_t *dst, const char *text, int width)
{
    int n = (int)strlen(text);
    for (int i = 0; i < width; i++)
        dst[i] = (uint8_t)(i < n ? text[i] : ' ');
}

/* A QSFP-DD module in CMIS layout: identity on upper page 0, media details on page 1. */
static void fill_eeprom(Instance *in, int t)
{
    Eeprom *e = &in->eeprom[t];
    char serial[17];
    uint8_t *p0 = e->upper[0][0], *p1 = e->upper[0][1];
    memset(e, 0, sizeof *e);
    snprintf(serial, sizeof serial, "SN%08X%d", in->board.ipAddress, t);
    e->lower[0] = 0x18;            /* identifier: QSFP-DD */
    e->lower[1] = 0x50;            /* CMIS revision 5.0 */
    p0[0] = 0x18;
    put_text(p0 + 1, "STANDIN OPTICS", 16);
    p0[17] = 0x00; p0[18] = 0x90; p0[19] = 0x65;
    put_text(p0 + 20, "QDD-400G-DR4", 16);
    put_text(p0 + 36, "A1", 2);
    put_text(p0 + 38, serial, 16);
    put_text(p0 + 54, "261213", 6);
    put_text(p0 + 60, "01", 2);
    put_text(p0 + 62, "CLEI000000", 10);
    p0[72] = 5 << 5;               /* power class 6 */
    p0[73] = 48;                   /* max power, 0.25 W units */
    p0[74] = 0;                    /* copper length */
    p0[75] = 0x0C;                 /* MPO 1x12 */
    p0[84] = 6;                    /* EML 1310 nm */
    p1[132 - 128] = 0x42;          /* 2 km of single-mode fibre */
    p1[138 - 128] = 0x66; p1[139 - 128] = 0x3C; /* 1308 nm, in 0.05 nm units */
    p1[140 - 128] = 0x09; p1[141 - 128] = 0xC4; /* 12 nm tolerance, in 0.005 nm units */
    p1[145 - 128] = 0x80 | 0x01;   /* cooled; AUX1 monitors TEC current */
    p1[155 - 128] = 0x80;          /* wavelength control */
}

static void default_config(Instance *in)
{
    ConfigurationSettings *c = &in->cfg;
    memset(c, 0, sizeof *c);
    c->linerate = 26.5625;
    c->eyemode = SIG_PAM4;
    c->clockSource = 1;            /* INTERNAL */
    c->clockType = 2;              /* REFCLK */
    c->divider = 64;
    c->FECMode = FEC_DISABLED;
    c->FECPattern = -1;
    c->FECAvailability = 1;
    c->CDRDivider = 32;
    c->vegaDivider = 1;
    for (int ch = 0; ch < MAXCH; ch++) {
        c->txPattern[ch] = c->rxPattern[ch] = 8;   /* PRBS31 */
        c->amplitude[ch] = 600;
        c->advancedAmplitude[ch].mainTap = 600;
        c->advancedAmplitude[ch].scalingLevel = 100;
        c->amplitudeRange[ch].min = 100;
        c->amplitudeRange[ch].max = 1000;
        c->noise.txPatternNoise[ch] = 8;
    }
    memset(&in->txvr, 0, sizeof in->txvr);
    memset(in->actualErrorRate, 0, sizeof in->actualErrorRate);
}

#define INST Instance *in = (Instance *)inst; if (!in) return BERTMGR_INVALID_INSTANCE; \
    if (!in->connected) return BERTMGR_NOT_CONNECTED;
#define INST_BOOL Instance *in = (Instance *)inst; if (!in || !in->connected) return 0;
#define CHECK_CH(ch) if (bad_channel(ch)) return BERTMGR_INVALID_INPUT;

/* ---------- connection and board ---------- */

EXPORT void *mlbertmgr_createInstance(void)
{
    Instance *in = calloc(1, sizeof(Instance));
    if (in) { default_config(in); in->daughterCard = -1; }
    return in;
}

EXPORT void mlbertmgr_destroyInstance(void *inst)
{
    free(inst);
}

EXPORT int mlbertmgr_openConnection(void *inst, const char *address)
{
    Instance *in = (Instance *)inst;
    unsigned a, b, c, d;
    char extra;
    if (!in) return BERTMGR_INVALID_INSTANCE;
    if (!address || sscanf(address, "%u.%u.%u.%u%c", &a, &b, &c, &d, &extra) != 4 ||
        a > 255 || b > 255 || c > 255 || d > 255)
        return BERTMGR_INVALID_INPUT;
    in->connected = 1;
    snprintf(in->address, sizeof in->address, "%s", address);
    in->board.ipAddress = (a << 24) | (b << 16) | (c << 8) | d;
    in->board.Mask = 0xFFFFFF00u;
    in->board.Gateway = (in->board.ipAddress & in->board.Mask) | 1;
    in->board.MAC = 0x02005E000000ull | (in->board.ipAddress & 0xFFFFFF);
    in->board.deviceID = 4016;
    in->board.hardwareRev = 0x0102;
    in->board.firmwareRev = 0x00030401;
    in->board.silabRev = 0x0011;
    for (int i = 0; i < 10; i++)
        in->board.serialNumber[i] = (uint8_t)((in->board.ipAddress >> ((i % 4) * 8)) ^ (0x10 * i));
    for (int t = 0; t < NTRANS; t++) fill_eeprom(in, t);
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_closeConnection(void *inst)
{
    INST
    in->connected = 0;
    in->berRunning = 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_initializeInstance(void *inst, InstanceParams params)
{
    INST
    in->params = params;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_boardIdReader(void *inst, uint16_t *bid)
{
    INST
    *bid = in->board.deviceID;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_getInfo(void *inst, BoardInfo *board)
{
    INST
    *board = in->board;
    return BERTMGR_SUCCESS;
}

/* ---------- configuration ---------- */

EXPORT int mlbertmgr_GetActiveConfig(void *inst, ConfigurationSettings *cfg)
{
    INST
    *cfg = in->cfg;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setActiveConfig(void *inst, ConfigurationSettings cfg, int32_t forceUpdate)
{
    INST
    (void)forceUpdate;
    advance_all(in, now_seconds());
    in->cfg = cfg;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_applyConfiguration(void *inst) { INST return BERTMGR_SUCCESS; }
EXPORT int mlbertmgr_commitConfig(void *inst) { INST return BERTMGR_SUCCESS; }

EXPORT uint8_t mlbertmgr_ResetConfigToDefault(void *inst, int32_t applyConfig)
{
    INST_BOOL
    (void)applyConfig;
    default_config(in);
    return 1;
}

EXPORT int mlbertmgr_setLinerate(void *inst, const double *linerate, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (!linerate || linerate[0] <= 0) return BERTMGR_INVALID_INPUT;
    advance_all(in, now_seconds());
    in->cfg.linerate = linerate[0];
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setEyeMode(void *inst, int32_t mode, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (mode != SIG_PAM4 && mode != SIG_NRZ) return BERTMGR_INVALID_INPUT;
    advance_all(in, now_seconds());
    in->cfg.eyemode = mode;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setGrayCoding(void *inst, int32_t enable, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->cfg.grayMaping = enable != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_getGrayCoding(void *inst, int32_t *enabled)
{
    INST
    *enabled = in->cfg.grayMaping;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setClockSource(void *inst, int32_t source, int32_t applyConfig, double fin)
{
    INST
    (void)applyConfig;
    if (source < 0 || source > 1 || (source == 0 && fin <= 0)) return BERTMGR_INVALID_INPUT;
    in->cfg.clockSource = source;
    in->clockFin = fin;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setClockMode(void *inst, int32_t mode, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (mode < 0 || mode > 6) return BERTMGR_INVALID_INPUT;
    in->cfg.clockType = mode;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setDivider(void *inst, int32_t divider, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (divider <= 0) return BERTMGR_INVALID_INPUT;
    in->cfg.divider = divider;
    return BERTMGR_SUCCESS;
}

/* Clock out in MHz: the line rate over the divider. */
EXPORT int mlbertmgr_getClockOut(void *inst, double *freq)
{
    INST
    if (in->cfg.divider <= 0) return BERTMGR_CLOCK_FAILED;
    *freq = in->cfg.linerate * 1000.0 / in->cfg.divider;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SetCDRChannelSource(void *inst, int32_t option)
{
    INST
    CHECK_CH(option)
    in->cfg.CDRSource = option;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SetCDRDivider(void *inst, int32_t divider)
{
    INST
    if (divider <= 0) return BERTMGR_INVALID_INPUT;
    in->cfg.CDRDivider = divider;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setMonitorChannel(void *inst, int32_t channel, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    in->monitorChannel = channel;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SetAFETrim(void *inst, int32_t value, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (value < 0 || value > 1) return BERTMGR_INVALID_INPUT;
    in->cfg.AFE_Trim = value;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setTapsMode(void *inst, int32_t mode, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (mode < 0 || mode > 3) return BERTMGR_INVALID_INPUT;
    in->cfg.TapsMode = mode;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setDSPMode(void *inst, int32_t channel, int32_t mode, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (mode < 0 || mode > 15) return BERTMGR_INVALID_INPUT;
    in->cfg.DSPmode[channel] = mode;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setCTLE(void *inst, int32_t channel, int32_t ctle, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    in->cfg.CTLE[channel] = ctle;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_GetVGAgain(void *inst, int32_t channel, int32_t *gain, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    *gain = in->vgaEnabled[channel] ? in->vgaGain[channel] : 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SetVGAgain(void *inst, int32_t channel, int32_t enabled, int32_t gain, int32_t isSet, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    in->vgaEnabled[channel] = enabled != 0;
    if (isSet) in->vgaGain[channel] = gain;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setShallowLoopback(void *inst, int32_t enable, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->cfg.ShallowLoopback = enable != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setFECMode(void *inst, int32_t mode, int32_t pattern, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (mode < FEC_DISABLED || mode > 51 || pattern < -1 || pattern > 2) return BERTMGR_INVALID_INPUT;
    if (mode != FEC_DISABLED && !in->cfg.FECAvailability) return BERTMGR_UNSUPPORTED_OPTION;
    in->cfg.FEC = mode != FEC_DISABLED;
    in->cfg.FECMode = mode;
    in->cfg.FECPattern = pattern;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_ConfigureFECLinks(void *inst, uint16_t channels, int32_t skipReset, int32_t applyConfig)
{
    INST
    (void)skipReset; (void)applyConfig;
    in->cfg.FECLinks = channels;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_writeAddress(void *inst, int32_t address, const uint16_t *data, int32_t length)
{
    INST
    if (address < 0 || length < 0 || address + length > NREGS) return BERTMGR_INVALID_INPUT;
    memcpy(in->regs + address, data, length * sizeof(uint16_t));
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_DetectAdapter(void *inst, int32_t *type)
{
    INST
    switch (in->eeprom[0].lower[0]) {
    case 0x18: *type = 1; break;                       /* QSFP-DD */
    case 0x19: *type = 2; break;                       /* OSFP */
    case 0x0C: case 0x0D: case 0x11: case 0x1E: *type = 3; break; /* QSFP */
    case 0x03: *type = 4; break;                       /* SFP */
    case 0x1A: *type = 6; break;                       /* SFP-DD */
    case 0x00: *type = 0; break;                       /* nothing plugged */
    default: *type = -1; break;
    }
    in->board.adapterType = *type;
    return BERTMGR_SUCCESS;
}

EXPORT uint8_t mlbertmgr_SetDaughterCardType(void *inst, int32_t type, int32_t applyConfig)
{
    INST_BOOL
    (void)applyConfig;
    if (type < -1 || type > 1) return 0;
    in->daughterCard = type;
    return 1;
}

EXPORT uint8_t mlbertmgr_DetectDaughterCard(void *inst, int32_t *type)
{
    INST_BOOL
    *type = in->daughterCard;
    return 1;
}

EXPORT int mlbertmgr_SetExternalAdapterMode(void *inst, int32_t enabled)
{
    INST
    in->board.isAdapterMode = enabled != 0;
    return BERTMGR_SUCCESS;
}

/* ---------- TX and RX channels ---------- */

EXPORT int mlbertmgr_TxEnable(void *inst, int32_t channel, int32_t status)
{
    INST
    CHECK_CH(channel)
    advance_insertion(in, channel, now_seconds());
    in->cfg.txEnable[channel] = status != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_RxEnable(void *inst, int32_t channel, int32_t status)
{
    INST
    CHECK_CH(channel)
    in->cfg.rxEnable[channel] = status != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_getTxStatus(void *inst, int32_t channel, int32_t *enabled)
{
    INST
    CHECK_CH(channel)
    *enabled = in->cfg.txEnable[channel];
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_getRxStatus(void *inst, int32_t channel, int32_t *enabled)
{
    INST
    CHECK_CH(channel)
    *enabled = in->cfg.rxEnable[channel];
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setTxPattern(void *inst, int32_t channel, PatternConfig p, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (p.pattern < 0 || p.pattern >= PAT_AUTODETECT) return BERTMGR_INVALID_INPUT;
    in->cfg.txPattern[channel] = p.pattern;
    in->cfg.txInvert[channel] = p.invert != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setRxPattern(void *inst, int32_t channel, PatternConfig p, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (p.pattern < 0 || p.pattern > PAT_AUTODETECT) return BERTMGR_INVALID_INPUT;
    /* Autodetect locks onto what arrives: in loopback, the channel's own TX pattern. */
    in->cfg.rxPattern[channel] = p.pattern == PAT_AUTODETECT ? in->cfg.txPattern[channel] : p.pattern;
    in->cfg.rxInvert[channel] = p.invert != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_RXautodetect(void *inst, int32_t channel, int32_t status)
{
    INST
    CHECK_CH(channel)
    if (status) in->cfg.rxPattern[channel] = in->cfg.txPattern[channel];
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setUserDefinedPattern(void *inst, int32_t channel, UserDefinedPatternDefinition p, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    in->cfg.UserDefinedPattern[channel] = p;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SetUserDefinedDoublePattern(void *inst, int32_t channel, UserDefinedPatternDoubleDefinition p, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    in->cfg.UserDefinedPatternDouble[channel] = p;
    return BERTMGR_SUCCESS;
}

/* ---------- amplitude and taps ---------- */

/* The swing the taps give: the sum of their magnitudes, scaled by the scaling level in percent. */
static int amplitude_from_taps(const AdvancedAmplitude *a)
{
    long sum = 0;
    for (int i = 0; i < 21; i++) sum += labs(a->taps[i]);
    if (sum == 0) sum = labs(a->preEmphasis) + labs(a->mainTap) + labs(a->postEmphasis);
    return (int)(sum * (a->scalingLevel > 0 ? a->scalingLevel : 100) / 100);
}

EXPORT int mlbertmgr_setAmplitude(void *inst, int32_t channel, int32_t amplitude, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (amplitude < in->cfg.amplitudeRange[channel].min || amplitude > in->cfg.amplitudeRange[channel].max)
        return BERTMGR_INVALID_INPUT;
    in->cfg.amplitude[channel] = amplitude;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setAdvancedAmplitude(void *inst, int32_t channel, AdvancedAmplitude a, int32_t *amp, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    in->cfg.advancedAmplitude[channel] = a;
    in->cfg.amplitude[channel] = *amp = amplitude_from_taps(&a);
    return BERTMGR_SUCCESS;
}

#define TAP_SETTER(name, field) \
EXPORT int name(void *inst, int32_t channel, int32_t value, int32_t applyConfig) \
{ \
    INST \
    (void)applyConfig; \
    CHECK_CH(channel) \
    in->cfg.advancedAmplitude[channel].field = value; \
    in->cfg.amplitude[channel] = amplitude_from_taps(&in->cfg.advancedAmplitude[channel]); \
    return BERTMGR_SUCCESS; \
}
TAP_SETTER(mlbertmgr_setMainTap, mainTap)
TAP_SETTER(mlbertmgr_setPreEmphasis, preEmphasis)
TAP_SETTER(mlbertmgr_setPostEmphasis, postEmphasis)
TAP_SETTER(mlbertmgr_setInnerEyeLevel, innerLevel)
TAP_SETTER(mlbertmgr_setOutterEyeLevel, outterLevel)
TAP_SETTER(mlbertmgr_setScalingLevel, scalingLevel)

/* Seven taps (three pre, main, three post) that emulate a channel with this loss at Nyquist. */
static void taps_from_loss(int32_t *taps, double lossDb)
{
    double a = pow(10.0, -lossDb / 20.0);
    memset(taps, 0, 7 * sizeof(int32_t));
    taps[2] = -(int32_t)lround(100.0 * (1.0 - a));
    taps[4] = -(int32_t)lround(250.0 * (1.0 - a));
    taps[5] = -(int32_t)lround(60.0 * (1.0 - a));
    taps[3] = 1000 + taps[2] + taps[4] + taps[5];
}

EXPORT int mlbertmgr_getTxEmulationTapsFromLossAtNyquist(void *inst, int32_t *taps, double lossDb)
{
    INST
    if (lossDb < 0 || lossDb > 60) return BERTMGR_INVALID_INPUT;
    taps_from_loss(taps, lossDb);
    return BERTMGR_SUCCESS;
}

/* Reads |S21| at the Nyquist frequency from a Touchstone .s2p file (Hz, real/imaginary pairs). */
EXPORT int mlbertmgr_getTxEmulationTapsFromSParams(void *inst, int32_t *taps, const char *path)
{
    INST
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[512];
    double nyquist = in->cfg.linerate * 1e9 / 2, bestDistance = -1, bestLoss = 0;
    if (!f) return BERTMGR_INVALID_INPUT;
    while (fgets(line, sizeof line, f)) {
        double fr, s11r, s11i, s21r, s21i;
        if (line[0] == '!' || line[0] == '#') continue;
        if (sscanf(line, "%lf %lf %lf %lf %lf", &fr, &s11r, &s11i, &s21r, &s21i) == 5) {
            double d = fabs(fr - nyquist);
            if (bestDistance < 0 || d < bestDistance) {
                bestDistance = d;
                bestLoss = -20.0 * log10(sqrt(s21r * s21r + s21i * s21i));
            }
        }
    }
    fclose(f);
    if (bestDistance < 0) return BERTMGR_INVALID_INPUT;
    taps_from_loss(taps, bestLoss);
    return BERTMGR_SUCCESS;
}

/* Seven taps, applied to every enabled TX channel. */
EXPORT int mlbertmgr_SetTXOptimization(void *inst, const int16_t *taps)
{
    INST
    for (int ch = 0; ch < MAXCH; ch++) {
        if (!in->cfg.txEnable[ch]) continue;
        for (int i = 0; i < 7; i++) in->cfg.advancedAmplitude[ch].taps[i] = taps[i];
        in->cfg.amplitude[ch] = amplitude_from_taps(&in->cfg.advancedAmplitude[ch]);
    }
    return BERTMGR_SUCCESS;
}

/* The tuned taps: the channel's first seven taps, or pre/main/post when it has none. */
EXPORT int mlbertmgr_TapsTuning(void *inst, int32_t channel, int32_t *tuned, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    const AdvancedAmplitude *a = &in->cfg.advancedAmplitude[channel];
    int any = 0;
    for (int i = 0; i < 7; i++) any |= a->taps[i];
    for (int i = 0; i < 7; i++) tuned[i] = a->taps[i];
    if (!any) { tuned[2] = a->preEmphasis; tuned[3] = a->mainTap; tuned[4] = a->postEmphasis; }
    return BERTMGR_SUCCESS;
}

/* Link training runs only on an enabled TX and RX and reports six taps of the channel. */
EXPORT int mlbertmgr_SetLinkTraining(void *inst, int32_t channel, int32_t *taps, int32_t status, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (status && !(in->cfg.txEnable[channel] && in->cfg.rxEnable[channel])) return BERTMGR_FAILED;
    const AdvancedAmplitude *a = &in->cfg.advancedAmplitude[channel];
    int32_t six[6] = { a->taps[0], a->preEmphasis, a->mainTap, a->postEmphasis, a->taps[5], a->taps[6] };
    memcpy(taps, six, sizeof six);
    return BERTMGR_SUCCESS;
}

/* ---------- error insertion ---------- */

/* The board inserts one error every N bits, so the actual rate is 1/N. */
static double quantised_rate(double rate)
{
    return 1.0 / llround(1.0 / rate);
}

EXPORT int mlbertmgr_setErrorRate(void *inst, int32_t channel, double rate, double *actual, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (!(rate > 0 && rate <= 0.5)) return BERTMGR_INVALID_INPUT;
    advance_insertion(in, channel, now_seconds());
    in->actualErrorRate[channel] = *actual = quantised_rate(rate);
    in->cfg.errorState[channel] = 1;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setErrorPattern(void *inst, int32_t channel, ErrorStruct e, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (e.pattern < 0 || e.pattern > 7) return BERTMGR_INVALID_INPUT;
    in->cfg.errorModes[channel] = e.pattern;
    in->cfg.gap[channel] = e.gap;
    in->cfg.duration[channel] = e.duration;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_StopErrorInsertion(void *inst, int32_t channel, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    advance_insertion(in, channel, now_seconds());
    in->cfg.errorState[channel] = 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_GetInsertionCounter(void *inst, int32_t *counter, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    double total = 0;
    advance_all(in, now_seconds());
    for (int ch = 0; ch < MAXCH; ch++) total += floor(in->insertedErrors[ch]);
    *counter = total > 2147483647.0 ? 2147483647 : (int32_t)total;
    return BERTMGR_SUCCESS;
}

/* ---------- apply to all channels ---------- */

EXPORT int mlbertmgr_ApplyToAllTxChannels(void *inst, ConfigurationSettingForAllTX *tx, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (tx->Pattern < 0 || tx->Pattern >= PAT_AUTODETECT) return BERTMGR_INVALID_INPUT;
    if (tx->errorState && !(tx->errorRate > 0 && tx->errorRate <= 0.5)) return BERTMGR_INVALID_INPUT;
    double t = now_seconds();
    advance_all(in, t);
    tx->actualErrorRate = tx->errorState ? quantised_rate(tx->errorRate) : 0;
    tx->actualBurst = tx->burstRate > 0 ? round(tx->burstRate * 256) / 256 : 0;
    if (tx->isAdvanced) tx->amplitude = amplitude_from_taps(&tx->advancedAmplitude);
    for (int ch = 0; ch < MAXCH; ch++) {
        ConfigurationSettings *c = &in->cfg;
        c->txPattern[ch] = tx->Pattern;
        c->txInvert[ch] = tx->Invert;
        c->txEnable[ch] = tx->Enable;
        if (tx->isAdvanced) c->advancedAmplitude[ch] = tx->advancedAmplitude;
        c->amplitude[ch] = tx->amplitude;
        c->errorModes[ch] = tx->errorModes;
        c->duration[ch] = tx->duration;
        c->gap[ch] = tx->gap;
        c->errorState[ch] = tx->errorState;
        in->actualErrorRate[ch] = tx->actualErrorRate;
        c->noise.NoiseChannelEnabled[ch] = tx->NoiseChannelEnabled;
        c->noise.NoiseLevel[ch] = tx->NoiseLevel;
        c->noise.txPatternNoise[ch] = tx->txPatternNoise;
        c->noise.burstRate[ch] = tx->actualBurst;
        c->UserDefinedPattern[ch] = tx->UserDefinedPattern;
    }
    in->cfg.noise.NoiseLinerate = tx->NoiseLinerate;
    in->cfg.noise.NoiseStatus = tx->NoiseStatus;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_ApplyToAllRxChannels(void *inst, ConfigurationSettingForAllRX *rx, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (rx->Pattern < 0 || rx->Pattern > PAT_AUTODETECT || rx->DSPmode < 0 || rx->DSPmode > 15) return BERTMGR_INVALID_INPUT;
    for (int ch = 0; ch < MAXCH; ch++) {
        in->cfg.rxPattern[ch] = rx->Pattern == PAT_AUTODETECT ? in->cfg.txPattern[ch] : rx->Pattern;
        in->cfg.rxInvert[ch] = rx->Invert;
        in->cfg.rxEnable[ch] = rx->Enable;
        in->cfg.DSPmode[ch] = rx->DSPmode;
        in->cfg.CTLE[ch] = rx->CTLEvalue;
        in->vgaGain[ch] = rx->VGAgain;
    }
    return BERTMGR_SUCCESS;
}

/* ---------- BER measurement ---------- */

EXPORT int mlbertmgr_StartBERCaptureLoop(void *inst, uint16_t channels)
{
    INST
    double t = now_seconds();
    if (channels == 0) return BERTMGR_INVALID_INPUT;
    advance_all(in, t);
    in->berRunning = 1;
    in->berMask = channels;
    in->berStart = t;
    for (int ch = 0; ch < MAXCH; ch++) {
        in->berLastTime[ch] = t;
        in->berLastBits[ch] = in->berLastErrors[ch] = 0;
        in->berErrorBaseline[ch] = floor(in->insertedErrors[ch]);
    }
    return BERTMGR_SUCCESS;
}

/* A lane counts only while its TX sends and its RX, enabled, expects the same pattern. */
static int lane_locked(const Instance *in, int ch)
{
    return in->cfg.txEnable[ch] && in->cfg.rxEnable[ch] && in->cfg.txPattern[ch] == in->cfg.rxPattern[ch];
}

EXPORT int mlbertmgr_GetAvailableBERData(void *inst, MeasurementsData *data)
{
    Instance *in = (Instance *)inst;
    int n = 0;
    double t = now_seconds();
    if (!in || !in->connected || !in->berRunning) return 0;
    advance_all(in, t);
    for (int ch = 0; ch < MAXCH; ch++) {
        if (!(in->berMask & (1u << ch))) continue;
        MeasurementsData *m = &data[n++];
        BERData *b = &m->berData;
        memset(m, 0, sizeof *m);
        double elapsed = t - in->berStart;
        /* An unlocked lane counts nothing more until it locks again: its error baseline moves on. */
        int locked = lane_locked(in, ch);
        if (!locked) in->berErrorBaseline[ch] = floor(in->insertedErrors[ch]) - in->berLastErrors[ch];
        uint64_t bits = in->berLastBits[ch] + (locked ? (uint64_t)(bit_rate(in) * (t - in->berLastTime[ch])) : 0);
        uint64_t errors = (uint64_t)(floor(in->insertedErrors[ch]) - in->berErrorBaseline[ch]);
        b->channel = ch;
        b->Time = elapsed;
        b->ToTalBitCount = bits;
        b->BitCount = bits - in->berLastBits[ch];
        b->AccumulatedErrorCount = errors;
        b->ErrorCount = errors - in->berLastErrors[ch];
        b->BER_Realtime = bits ? (double)errors / bits : 0;
        b->BER_Interval = b->BitCount ? (double)b->ErrorCount / b->BitCount : 0;
        if (in->cfg.eyemode == SIG_PAM4) {
            /* Each PAM4 symbol carries an MSB and an LSB: half the bits, and the errors split. */
            b->AccumulatedErrorCount_MSB = (errors + 1) / 2;
            b->AccumulatedErrorCount_LSB = errors / 2;
            b->ErrorCount_MSB = b->AccumulatedErrorCount_MSB - (in->berLastErrors[ch] + 1) / 2;
            b->ErrorCount_LSB = b->AccumulatedErrorCount_LSB - in->berLastErrors[ch] / 2;
            b->BER_MSB_Realtime = bits ? 2.0 * b->AccumulatedErrorCount_MSB / bits : 0;
            b->BER_LSB_Realtime = bits ? 2.0 * b->AccumulatedErrorCount_LSB / bits : 0;
            b->BER_MSB_Interval = b->BitCount ? 2.0 * b->ErrorCount_MSB / b->BitCount : 0;
            b->BER_LSB_Interval = b->BitCount ? 2.0 * b->ErrorCount_LSB / b->BitCount : 0;
        }
        in->berLastTime[ch] = t;
        in->berLastBits[ch] = bits;
        in->berLastErrors[ch] = errors;
    }
    return n;
}

EXPORT int mlbertmgr_stopBER(void *inst)
{
    INST
    if (!in->berRunning) return BERTMGR_BER_DISABLED;
    in->berRunning = 0;
    return BERTMGR_SUCCESS;
}

/* ---------- monitors ---------- */

EXPORT int mlbertmgr_enableMonitor(void *inst, int32_t flags)
{
    INST
    in->monitors = flags;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_assertMonitorFlag(void *inst, int32_t monitor, int32_t flag)
{
    INST
    if (flag) in->monitors |= monitor; else in->monitors &= ~monitor;
    return BERTMGR_SUCCESS;
}

static int enabled_tx_count(const Instance *in)
{
    int n = 0;
    for (int ch = 0; ch < MAXCH; ch++) n += in->cfg.txEnable[ch] != 0;
    return n;
}

static uint16_t los_mask(const Instance *in)
{
    uint16_t m = 0;
    for (int ch = 0; ch < MAXCH; ch++)
        if (in->cfg.rxEnable[ch] && !in->cfg.txEnable[ch]) m |= 1u << ch;
    return m;
}

/* One value per channel for a per-channel monitor. */
static uint16_t channel_value(const Instance *in, int monitor, int ch)
{
    const ConfigurationSettings *c = &in->cfg;
    switch (monitor) {
    case MON_LOS: return (los_mask(in) >> ch) & 1;
    case MON_DSP: return (uint16_t)c->DSPmode[ch];
    case MON_SIGNALDETECT: return c->rxEnable[ch] && c->txEnable[ch];
    case MON_TXLOCK: case MON_XT_TXLOCK: return c->txEnable[ch] != 0;
    case MON_RXLOCK: return (uint16_t)lane_locked(in, ch);
    case MON_TEMPERATURE: return (uint16_t)(350 + 15 * enabled_tx_count(in)); /* 0.1 degree C */
    case MON_SNR: return lane_locked(in, ch) ? (uint16_t)(c->amplitude[ch] / 30) : 0;  /* dB */
    case MON_VOLTAGE: return (uint16_t)(3300 - 4 * enabled_tx_count(in));          /* mV */
    case MON_CURRENT: return c->txEnable[ch] ? (uint16_t)(40 + c->amplitude[ch] / 20) : 0; /* mA */
    default: return 0;
    }
}

/* Writes one monitor's segment; returns its length. FFE taps take `tapsPerChannel` a channel. */
static int monitor_segment(const Instance *in, int monitor, uint16_t *out, int tapsPerChannel)
{
    switch (monitor) {
    case MON_FFETAPS:
        for (int ch = 0; ch < MAXCH; ch++)
            for (int i = 0; i < tapsPerChannel; i++)
                out[ch * tapsPerChannel + i] = (uint16_t)in->cfg.advancedAmplitude[ch].taps[i];
        return MAXCH * tapsPerChannel;
    case MON_ADAPTER:
        memset(out, 0, 26 * sizeof(uint16_t));
        out[0] = (uint16_t)in->board.adapterType;
        out[1] = channel_value(in, MON_VOLTAGE, 0);
        out[2] = channel_value(in, MON_TEMPERATURE, 0);
        out[3] = (uint16_t)in->pins[0][PIN_QDD_RESET_L];
        out[4] = (uint16_t)in->pins[0][PIN_QDD_INITMODE];
        return 26;
    case MON_TRANSCEIVER: case MON_SECOND_TRANSCEIVER: {
        const Eeprom *e = &in->eeprom[monitor == MON_TRANSCEIVER ? 0 : 1];
        for (int i = 0; i < 94; i++) out[i] = e->lower[i];
        return 94;
    }
    default:
        for (int ch = 0; ch < MAXCH; ch++) out[ch] = channel_value(in, monitor, ch);
        return MAXCH;
    }
}

EXPORT int mlbertmgr_singleReadMonitor(void *inst, int32_t monitor, uint16_t *value)
{
    INST
    if (!(in->monitors & monitor)) return BERTMGR_FAILED;
    monitor_segment(in, monitor, value, 15);
    return BERTMGR_SUCCESS;
}

/* Segments follow in the order of the flags' values, as the C# side splits them. */
EXPORT int mlbertmgr_multiReadMonitor(void *inst, int32_t flags, uint16_t *value)
{
    INST
    if ((in->monitors & flags) != flags) return BERTMGR_FAILED;
    int pos = 0;
    for (int bit = 1; bit <= MON_SECOND_TRANSCEIVER; bit <<= 1)
        if (flags & bit)
            pos += monitor_segment(in, bit, value + pos, in->board.deviceID == 5749 || in->board.deviceID == 4749 ? 27 : MAXCH);
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_readLOS(void *inst, uint16_t *value)
{
    INST
    *value = los_mask(in);
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_getCDRLock(void *inst, int32_t channel, int32_t *locked, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    *locked = lane_locked(in, channel);
    return BERTMGR_SUCCESS;
}

EXPORT uint8_t mlbertmgr_ReadCurrent(void *inst, int32_t *value, int32_t applyConfig)
{
    INST_BOOL
    (void)applyConfig;
    int total = 0;
    for (int ch = 0; ch < MAXCH; ch++) total += channel_value(in, MON_CURRENT, ch);
    *value = total;
    return 1;
}

EXPORT uint8_t mlbertmgr_EnableEPPSMonitor(void *inst, int32_t status, int32_t applyConfig)
{
    INST_BOOL
    (void)applyConfig;
    in->eppsEnabled = status != 0;
    return 1;
}

/* The EPPS input: one pulse a second at 50 % duty while the monitor is on and the clock is external. */
EXPORT uint8_t mlbertmgr_ReadEPPS(void *inst, int32_t *activity, int32_t *frequency, int32_t *dutyCycle, int32_t *period, int32_t applyConfig)
{
    INST_BOOL
    (void)applyConfig;
    int active = in->eppsEnabled && in->cfg.clockSource == 0;
    *activity = active;
    *frequency = active;
    *dutyCycle = active ? 50 : 0;
    *period = active ? 1000 : 0;
    return 1;
}

EXPORT uint8_t mlbertmgr_EnableCNAloopback(void *inst, int32_t status, int32_t applyConfig)
{
    INST_BOOL
    (void)applyConfig;
    in->cnaLoopback = status != 0;
    return 1;
}

/* ---------- calibration storage ---------- */

EXPORT int mlbertmgr_SaveCalibrationValues(void *inst, int32_t channel, int32_t mode, const double *data, int32_t length, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (mode < 0 || mode >= NCALMODES || length < 0 || length > 6) return BERTMGR_INVALID_INPUT;
    memcpy(in->calValues[channel][mode], data, length * sizeof(double));
    in->calLength[channel][mode] = length;
    in->cfg.calIsValid = 1;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_LoadCalibrationValues(void *inst, int32_t channel, int32_t mode, double *data, int32_t *length, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (mode < 0 || mode >= NCALMODES) return BERTMGR_INVALID_INPUT;
    *length = in->calLength[channel][mode];
    memcpy(data, in->calValues[channel][mode], *length * sizeof(double));
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SaveOptimalSettings(void *inst, int32_t channel, int32_t mode, const int32_t *data, int32_t length, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (mode < 0 || mode >= NCALMODES || length < 0 || length > 12) return BERTMGR_INVALID_INPUT;
    memcpy(in->optValues[channel][mode], data, length * sizeof(int32_t));
    in->optLength[channel][mode] = length;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_LoadOptimalSettings(void *inst, int32_t channel, int32_t mode, int32_t *data, int32_t *length, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (mode < 0 || mode >= NCALMODES) return BERTMGR_INVALID_INPUT;
    if (mode == 6) {
        /* READ_CURRENT_FFETAPS: the channel's taps as they are now. */
        for (int i = 0; i < 12; i++) data[i] = in->cfg.advancedAmplitude[channel].taps[i];
        *length = 12;
        return BERTMGR_SUCCESS;
    }
    *length = in->optLength[channel][mode];
    memcpy(data, in->optValues[channel][mode], *length * sizeof(int32_t));
    return BERTMGR_SUCCESS;
}

/*
 * The SJ, noise and frequency calibration tables live in the board's factory storage,
 * which no entry point writes: the simulated board has none stored, so each load
 * gives a length of 0.
 */
EXPORT int mlbertmgr_LoadSJCalibrationValues(void *inst, uint16_t channel, double *data, int32_t *length, int32_t isPM, int32_t forceUpdate)
{
    INST
    (void)data; (void)isPM; (void)forceUpdate;
    CHECK_CH(channel)
    *length = 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_LoadNoiseCalibrationValues(void *inst, uint16_t channel, double *data, int32_t *length, int32_t forceUpdate)
{
    INST
    (void)data; (void)forceUpdate;
    CHECK_CH(channel)
    *length = 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_LoadFrequenciesofCalibration(void *inst, uint16_t channel, uint16_t *data, int32_t *length, int32_t forceUpdate)
{
    INST
    (void)data; (void)forceUpdate;
    CHECK_CH(channel)
    *length = 0;
    return BERTMGR_SUCCESS;
}

/* ---------- histogram ---------- */

EXPORT int mlbertmgr_captureHistogramData(void *inst, uint16_t channels, uint16_t *actual)
{
    INST
    uint16_t m = 0;
    for (int ch = 0; ch < MAXCH; ch++)
        if ((channels & (1u << ch)) && in->cfg.rxEnable[ch]) m |= 1u << ch;
    in->histogramCaptured = m;
    *actual = m;
    return BERTMGR_SUCCESS;
}

/*
 * 256 bins over +-1000 mV: a peak of 1000 samples at each level of the eye, two for
 * NRZ and four for PAM4, spaced by the channel's amplitude.
 */
static void make_histogram(const Instance *in, int ch, HistogramData *out)
{
    int levels = in->cfg.eyemode == SIG_PAM4 ? 4 : 2;
    double amp = in->cfg.amplitude[ch], sigma = 3.0;
    out->channel = ch;
    for (int b = 0; b < 256; b++) {
        double count = 0;
        for (int l = 0; l < levels; l++) {
            double mv = -amp / 2 + amp * l / (levels - 1);
            double centre = 127.5 + mv * 128.0 / 1000.0;
            count += 1000.0 * exp(-(b - centre) * (b - centre) / (2 * sigma * sigma));
        }
        out->values[b] = (uint32_t)lround(count);
    }
}

EXPORT int mlbertmgr_readHistogramData(void *inst, int32_t channel, HistogramData *out)
{
    INST
    CHECK_CH(channel)
    if (!(in->histogramCaptured & (1u << channel))) return BERTMGR_FAILED;
    make_histogram(in, channel, out);
    return BERTMGR_SUCCESS;
}

/* Captures and reads at once, into the caller's eight records (channel i in record i). */
EXPORT int mlbertmgr_GetHistogramData(void *inst, uint16_t channels, HistogramData *out)
{
    INST
    for (int ch = 0; ch < 8; ch++) {
        memset(&out[ch], 0, sizeof out[ch]);
        out[ch].channel = ch;
        if ((channels & (1u << ch)) && in->cfg.rxEnable[ch]) make_histogram(in, ch, &out[ch]);
    }
    return BERTMGR_SUCCESS;
}

/* ---------- FW options ---------- */

/* The option words of the simulated board, in the order ReadFWoption decodes them. */
EXPORT int mlbertmgr_ReadFWOptions(void *inst, uint64_t *o, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    memset(o, 0, 62 * sizeof(uint64_t));
    o[0] = 2;                        /* CTLE */
    o[1] = 0xF;                      /* SNR: PAM, NRZ, high and low rate */
    o[3] = 0x10 | 0x08 | 0x02;       /* PAM and NRZ eye modes, gray mapping */
    o[5] = 0xFFFF;                   /* DSP on all 16 channels */
    o[6] = 0x1 | 0x2 | 0x4 | 0x40;   /* reference, monitor 0-3 and 4-7, CDR clocks */
    o[7] = 0x7F;                     /* monitor clock dividers */
    o[8] = 0x7F;
    o[9] = 2;                        /* external clock */
    o[10] = 0xFFFF;                  /* histogram channels */
    o[11] = 0xFFFF;                  /* FFE taps channels */
    o[12] = in->cfg.FECAvailability ? 0xFFFF : 0; /* FEC channels */
    o[13] = 0xFFF;                   /* DSP modes, the BWE ones aside */
    o[17] = 0xFFFF;                  /* BER channels */
    o[20] = 0xFFFFF;                 /* the 20 TX patterns */
    o[21] = 0x3FF;                   /* the ten PRBS RX patterns */
    o[22] = 0xFFFF;                  /* TX invert */
    o[23] = in->cfg.FECAvailability ? 1 : 0; /* hardware and emulated FEC at once */
    o[24] = 1;                       /* FEC links chosen by the user */
    o[25] = 0xFFFF;                  /* RX invert */
    o[31] = o[33] = (1ull << 10) | (1ull << 11) | (1ull << 40) | (1ull << 41);           /* NRZ FEC modes */
    o[32] = o[34] = 0x7FF | (1ull << 20) | (1ull << 22) | (1ull << 24) | (1ull << 26);  /* PAM FEC modes */
    o[35] = 0xF;                     /* reference clock dividers */
    o[36] = 0x7;
    o[37] = 0xFF;                    /* NRZ error insertions */
    o[38] = 0xFF;                    /* PAM error insertions */
    o[39] = 1;                       /* shallow loopback */
    o[40] = 3;                       /* PAM at low and high rate */
    o[41] = in->board.firmwareRev;   /* adapter revisions */
    o[42] = in->board.hardwareRev;
    o[43] = 0x1 | 0x2 | 0x4;         /* QSFP-DD, QSFP, OSFP adapters */
    o[44] = 0x7;
    o[45] = 0xF;
    o[46] = 0xF;
    o[47] = 1;
    o[53] = 128;                     /* longest transceiver read and write */
    o[54] = 128;
    o[55] = 0xFFFF;                  /* CDR channel sources */
    o[56] = 0xFFFFFFFF;
    o[57] = (1u << 5) | (1u << 6) | (1u << 7);
    o[58] = 1;                       /* VGA */
    return BERTMGR_SUCCESS;
}

/* ---------- noise injection ---------- */

EXPORT int mlbertmgr_setNoiseLinerate(void *inst, const double *linerate, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (!linerate || linerate[0] <= 0) return BERTMGR_INVALID_INPUT;
    in->cfg.noise.NoiseLinerate = linerate[0];
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_enableNoise(void *inst, int32_t channel, int32_t enable, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    in->cfg.noise.NoiseChannelEnabled[channel] = enable != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setNoiseLevel(void *inst, int32_t channel, int32_t level, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (level < 0) return BERTMGR_INVALID_INPUT;
    in->cfg.noise.NoiseLevel[channel] = level;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setNoiseTxPattern(void *inst, int32_t channel, PatternConfig p, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (p.pattern < 0 || p.pattern >= PAT_AUTODETECT) return BERTMGR_INVALID_INPUT;
    in->cfg.noise.txPatternNoise[channel] = p.pattern;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_setNoiseStatus(void *inst, int32_t enable, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->cfg.noise.NoiseStatus = enable != 0;
    return BERTMGR_SUCCESS;
}

/* The burst rate is set in steps of 1/256. */
EXPORT int mlbertmgr_setNoiseBurstRate(void *inst, int32_t channel, double rate, double *actual, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (!(rate >= 0 && rate <= 1)) return BERTMGR_INVALID_INPUT;
    in->cfg.noise.burstRate[channel] = *actual = round(rate * 256) / 256;
    return BERTMGR_SUCCESS;
}

/* ---------- jitter ---------- */

#define JITTER_SETTER(name, type, field) \
EXPORT int name(void *inst, type value, int32_t applyConfig) \
{ \
    INST \
    (void)applyConfig; \
    in->cfg.field = value; \
    return BERTMGR_SUCCESS; \
}
JITTER_SETTER(mlbertmgr_setPMAmplitude, uint16_t, PMAmplitude)
JITTER_SETTER(mlbertmgr_setPMFrequency, uint64_t, PMFrequency)
JITTER_SETTER(mlbertmgr_setPMRJAmplitude, uint16_t, PMRJAmplitude)
JITTER_SETTER(mlbertmgr_setPMPhaseShift, uint16_t, PMShifter)
JITTER_SETTER(mlbertmgr_setPMBUJAmplitude, uint16_t, PRBSAmplitude)
JITTER_SETTER(mlbertmgr_setPMDataSwing, uint16_t, PMSwing)
JITTER_SETTER(mlbertmgr_setPMDataPattern, uint16_t, PMPattern)
JITTER_SETTER(mlbertmgr_setFMAmplitude, uint16_t, FMAmplitude)
JITTER_SETTER(mlbertmgr_setFMFrequency, uint64_t, FMFrequency)
JITTER_SETTER(mlbertmgr_setFMRJAmplitude, uint16_t, FMRJAmplitude)
JITTER_SETTER(mlbertmgr_setFMPhaseShift, uint16_t, FMShifter)

EXPORT int mlbertmgr_enablePMRJ(void *inst, int32_t enable, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->cfg.PMRJEnabled = enable != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_enableFMRJ(void *inst, int32_t enable, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->cfg.FMRJEnabled = enable != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_EnablePM(void *inst, int32_t enable, uint16_t sjEnabled, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->cfg.PMEnabled = enable != 0 && sjEnabled != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_EnableFM(void *inst, int32_t enable, uint16_t sjEnabled, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->cfg.FMEnabled = enable != 0 && sjEnabled != 0;
    return BERTMGR_SUCCESS;
}

/* An amplitude in unit intervals: kept in mUI, and in ps from the line rate's unit interval. */
EXPORT int mlbertmgr_SetPMAmplitudeUI(void *inst, uint16_t channel, double ddsFreq, double ui, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    CHECK_CH(channel)
    if (ui < 0 || ui > 65.535 || ddsFreq < 0 || in->cfg.linerate <= 0) return BERTMGR_INVALID_INPUT;
    in->cfg.PMAmplitude = (uint16_t)lround(ui * 1000);
    in->cfg.PMamplitude_ps = (uint16_t)lround(ui * 1000.0 / in->cfg.linerate);
    in->cfg.PMFrequency = (uint64_t)llround(ddsFreq);
    return BERTMGR_SUCCESS;
}

/* ---------- transceiver ---------- */

static uint8_t *eeprom_byte(Instance *in, int t, int page, int bank, int reg)
{
    if (t < 0 || t >= NTRANS || page < 0 || page >= NPAGES || bank < 0 || bank >= NBANKS || reg < 0 || reg > 255)
        return NULL;
    return reg < 128 ? &in->eeprom[t].lower[reg] : &in->eeprom[t].upper[bank][page][reg - 128];
}

EXPORT uint8_t mltxvr_SequentialRead(void *inst, int32_t t, uint16_t page, uint16_t reg, uint16_t length, uint16_t *data, uint16_t bank)
{
    INST
    if (length > 128) return BERTMGR_INVALID_INPUT;
    for (int i = 0; i < length; i++) {
        uint8_t *b = eeprom_byte(in, t, page, bank, reg + i);
        if (!b) return BERTMGR_INVALID_INPUT;
        data[i] = *b;
    }
    return BERTMGR_SUCCESS;
}

EXPORT uint8_t mltxvr_SequentialWrite(void *inst, int32_t t, uint16_t page, uint16_t reg, uint16_t length, const uint16_t *data, uint16_t bank)
{
    INST
    if (length > 128) return BERTMGR_INVALID_INPUT;
    for (int i = 0; i < length; i++)
        if (!eeprom_byte(in, t, page, bank, reg + i)) return BERTMGR_INVALID_INPUT;
    for (int i = 0; i < length; i++)
        *eeprom_byte(in, t, page, bank, reg + i) = (uint8_t)data[i];
    return BERTMGR_SUCCESS;
}

/* PAGE values: lower memory, then upper pages 0, 1, 2, 3, 16 and 17 of bank 0. */
EXPORT int mltxvr_GetMSAValues(void *inst, const int32_t *pages, uint16_t *values, uint8_t count)
{
    INST
    static const int numbers[] = { -1, 0, 1, 2, 3, 16, 17 };
    for (int k = 0; k < count; k++) {
        if (pages[k] < 0 || pages[k] > 6) return BERTMGR_INVALID_INPUT;
        for (int i = 0; i < 128; i++)
            values[k * 128 + i] = pages[k] == 0 ? in->eeprom[0].lower[i] : in->eeprom[0].upper[0][numbers[pages[k]]][i];
    }
    return BERTMGR_SUCCESS;
}

#define LANE_BOOL(name, field) \
EXPORT int name(void *inst, int32_t channel, int32_t status) \
{ \
    INST \
    CHECK_CH(channel) \
    in->txvr.field[channel] = status != 0; \
    return BERTMGR_SUCCESS; \
}
#define LANE_INT(name, field) \
EXPORT int name(void *inst, int32_t channel, int32_t value) \
{ \
    INST \
    CHECK_CH(channel) \
    in->txvr.field[channel] = value; \
    return BERTMGR_SUCCESS; \
}
LANE_BOOL(mltxvr_SetTXOutputDisable, TX_OutputDisable)
LANE_BOOL(mltxvr_SetTXDataPathDeInit, TX_DataPathDeInit)
LANE_BOOL(mltxvr_SetTXForceSquelch, TX_ForceSquelch)
LANE_BOOL(mltxvr_SetTXSquelchDisable, TX_SquelchDisable)
LANE_BOOL(mltxvr_SetTXPolarityFlip, TX_PolarityFlip)
LANE_INT(mltxvr_SetTXInputEqualization, TX_InputEqualization)
LANE_BOOL(mltxvr_SetRXOutputDisable, RX_OutputDisable)
LANE_BOOL(mltxvr_SetRXSquelchDisable, RX_SquelchDisable)
LANE_BOOL(mltxvr_SetRXPolarityFlip, RX_PolarityFlip)
LANE_INT(mltxvr_SetRXPreCursor, RX_PreCursor)
LANE_INT(mltxvr_SetRXPostCursor, RX_PostCursor)

EXPORT int mltxvr_SetRXAmplitude(void *inst, int32_t channel, int32_t amplitude)
{
    INST
    CHECK_CH(channel)
    if (amplitude < 0 || (amplitude > 4 && amplitude != 15)) return BERTMGR_INVALID_INPUT;
    in->txvr.RX_AMPLITUDE[channel] = amplitude;
    return BERTMGR_SUCCESS;
}

EXPORT int mltxvr_GetActiveConfig(void *inst, TransceiverConfigurationSettings *cfg)
{
    INST
    *cfg = in->txvr;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SetCMISMode(void *inst, int32_t status, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->txvr.CMISMode = status;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_SetLineMode(void *inst, int32_t status, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    in->txvr.LineMode = status;
    return BERTMGR_SUCCESS;
}

EXPORT uint8_t mlbertmgr_SetControlPin(void *inst, int32_t t, int32_t pin, int32_t status)
{
    INST
    if (t < 0 || t >= NTRANS || pin < 0 || pin >= NPINS) return BERTMGR_INVALID_INPUT;
    in->pins[t][pin] = status != 0;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_ReadLPModeandResetL(void *inst, int32_t *lpMode, int32_t *resetL, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    *lpMode = in->pins[0][PIN_QSFP_LPMODE];
    *resetL = in->pins[0][PIN_QSFP_RESET_L];
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_ReadLPModeandResetandModSelLQDD(void *inst, int32_t *lpMode, int32_t *resetL, int32_t *modSel, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    *lpMode = in->pins[0][PIN_QDD_INITMODE];
    *resetL = in->pins[0][PIN_QDD_RESET_L];
    *modSel = in->pins[0][PIN_QDD_MODSEL_L];
    return BERTMGR_SUCCESS;
}

EXPORT void *mlbertmgr_GetTransPtr(void *inst, int32_t index)
{
    Instance *in = (Instance *)inst;
    if (!in || !in->connected || index < 0 || index >= NTRANS) return NULL;
    return &in->eeprom[index];
}

EXPORT int mlbertmgr_SetALBPowerSpot(void *inst, int32_t index, int32_t value, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (index < 0 || index >= NSPOTS) return BERTMGR_INVALID_INPUT;
    in->albSpots[index] = value;
    return BERTMGR_SUCCESS;
}

EXPORT int mlbertmgr_ReadALBPowerSpot(void *inst, int32_t index, int32_t *value, int32_t applyConfig)
{
    INST
    (void)applyConfig;
    if (index < 0 || index >= NSPOTS) return BERTMGR_INVALID_INPUT;
    *value = in->albSpots[index];
    return BERTMGR_SUCCESS;
}

/* ---------- licence: the stand-in has no valid key and refuses every licence ---------- */

EXPORT void mlbertmgr_UpdateLicenseKey(void *inst, const char *key, uint8_t *state)
{
    (void)inst; (void)key;
    for (int i = 0; i < 16; i++) state[i] = 1; /* LICENSESTATE.INVALIDKEY */
}

EXPORT int mlbertmgr_ApplyLicense(void *inst, const uint8_t *data, const char *mac)
{
    INST
    (void)data; (void)mac;
    return BERTMGR_FAILED;
}
