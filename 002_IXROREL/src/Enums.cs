/*
 * Enumerations for read/write direction, Si5436 clock modes, Si5347 input clock selection, PLL
 * reset targets and signal coding options.
 */
using System;

namespace IXROREL
{
    public enum ReadWrite
    {
        Read,
        Write
    };

    public enum Si5436Mode
    {
        /// <summary>
        /// Only this member has an explicit value; later members count upward from 0.
        /// </summary>
        BertOnlyOrLoopback = 0,
        BertDsoExternalClk,
        BertDsoCdr,
        BertDsoCdr_From_RX,
        BertDsoTCXO,
        ML4039_PAM_ATE,
        ML4003BX_CDR,
        ML4025_revE_EXT,
        ML4025_revE_CDR,
        ML4039E,
        ML1015D_HT,
        ML_4035_HT,
        ML4039Enew
    };

    public enum Si5347Mode
    {
        CLK_IN_0,
        CLK_IN_1,
        CLK_IN_2
    };

    public enum SiPLLsToReset
    {
        /// <summary>
        /// Each value is a distinct bit, so both PLLs together give 0x3.
        /// </summary>
        PLL_A_BERT = 0x1,
        PLL_B_DSO = 0x2
    }

    [Serializable]
    public enum SignalCoding
    {
        Auto_Detect, NRZ, PAM4, QAM4, QAM16   // Signal coding options
    }
}
