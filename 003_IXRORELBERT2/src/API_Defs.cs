/*
 * Bit-flag enumerations in which each member is a single power of two, so several members can be
 * combined with bitwise OR into one integer mask and tested with AND. They cover chip types, VEGA
 * baud-rate availability, TX patterns, per-channel user-defined and vertical-bathtub options,
 * swing, taps and a single availability bit.
 */
namespace IXROREL.BERT2
{
    /// <summary>
    /// Seven chip bits, 0x01 through 0x40; a mask holding every chip is 0x7F.
    /// </summary>
    public enum XTChipTypeFLAGS
    {
        XT_Chip_Polaris = 0x01,
        XT_Chip_VEGA = 0x02,
        XT_Chip_Porrima = 0x04,
        XT_Chip_GB2 = 0x08,
        XT_Chip_LPCDR = 0x10,
        XT_Chip_ADN = 0x20,
        XT_Chip_SPICA = 0x40,
    }

    /// <summary>
    /// Baud rates are split over two 32-bit ranges whose bit values both start at 0x01, so a
    /// member's value alone does not say which range it belongs to; the mask it is tested against
    /// must come from context.
    /// </summary>
    public enum VEGACHIPDIVIDERAVAILABILITYFLAGS
    {
        //first range
        FWOPTFLAG_VEGA_BAUD_RATE_1p25G = 0x01,
        FWOPTFLAG_VEGA_BAUD_RATE_2p5G = 0x02,
        FWOPTFLAG_VEGA_BAUD_RATE_3p125G = 0x04,
        FWOPTFLAG_VEGA_BAUD_RATE_4p25G = 0x08,
        FWOPTFLAG_VEGA_BAUD_RATE_5p15625G = 0x10,
        FWOPTFLAG_VEGA_BAUD_RATE_6p25G = 0x20,
        FWOPTFLAG_VEGA_BAUD_RATE_7p5G = 0x40,
        FWOPTFLAG_VEGA_BAUD_RATE_8p5G = 0x80,
        FWOPTFLAG_VEGA_BAUD_RATE_9p8304G = 0x100,
        FWOPTFLAG_VEGA_BAUD_RATE_9p95328G = 0x200,
        FWOPTFLAG_VEGA_BAUD_RATE_10p0G = 0x400,
        FWOPTFLAG_VEGA_BAUD_RATE_10p1376G = 0x800,
        FWOPTFLAG_VEGA_BAUD_RATE_10p3125G = 0x1000,
        FWOPTFLAG_VEGA_BAUD_RATE_10p5281G = 0x2000,
        FWOPTFLAG_VEGA_BAUD_RATE_10p625G = 0x4000,
        FWOPTFLAG_VEGA_BAUD_RATE_10p709G = 0x8000,
        FWOPTFLAG_VEGA_BAUD_RATE_10p755G = 0x10000,
        FWOPTFLAG_VEGA_BAUD_RATE_10p9375G = 0x20000,
        FWOPTFLAG_VEGA_BAUD_RATE_11p049G = 0x40000,
        FWOPTFLAG_VEGA_BAUD_RATE_11p0957G = 0x80000,
        FWOPTFLAG_VEGA_BAUD_RATE_11p181G = 0x100000,
        FWOPTFLAG_VEGA_BAUD_RATE_11p25G = 0x200000,
        FWOPTFLAG_VEGA_BAUD_RATE_12p16512G = 0x400000,
        FWOPTFLAG_VEGA_BAUD_RATE_12p5G = 0x800000,
        FWOPTFLAG_VEGA_BAUD_RATE_14p025G = 0x1000000,
        FWOPTFLAG_VEGA_BAUD_RATE_15p0G = 0x2000000,
        FWOPTFLAG_VEGA_BAUD_RATE_15p9375G = 0x4000000,
        FWOPTFLAG_VEGA_BAUD_RATE_16p25G = 0x8000000,
        FWOPTFLAG_VEGA_BAUD_RATE_16p875G = 0x10000000,
        FWOPTFLAG_VEGA_BAUD_RATE_20p125G = 0x20000000,
        FWOPTFLAG_VEGA_BAUD_RATE_20p625G = 0x40000000,
        /// <summary>
        /// Bit 31 is written as int.MinValue (0x80000000) because that bit is the sign bit of an
        /// int; a mask containing it is negative when read as a signed int.
        /// </summary>
        FWOPTFLAG_VEGA_BAUD_RATE_20p9375G = int.MinValue,
        //second range  
        FWOPTFLAG_VEGA_BAUD_RATE_21p25G = 0x01,
        FWOPTFLAG_VEGA_BAUD_RATE_21p875G = 0x02,
        FWOPTFLAG_VEGA_BAUD_RATE_23p125G = 0x04,
        FWOPTFLAG_VEGA_BAUD_RATE_23p28125G = 0x08,
        FWOPTFLAG_VEGA_BAUD_RATE_24p33024G = 0x10,
        FWOPTFLAG_VEGA_BAUD_RATE_25p0G = 0x20,
        FWOPTFLAG_VEGA_BAUD_RATE_25p78125G = 0x40,
        FWOPTFLAG_VEGA_BAUD_RATE_26p5625G = 0x80,
        FWOPTFLAG_VEGA_BAUD_RATE_27p34375G = 0x100,
        FWOPTFLAG_VEGA_BAUD_RATE_27p95G = 0x200,
        FWOPTFLAG_VEGA_BAUD_RATE_28p05G = 0x400,
        FWOPTFLAG_VEGA_BAUD_RATE_28p125G = 0x800
    }

    /// <summary>
    /// Twenty pattern bits from 0x01 to 0x80000; with all of them set the mask is 0xFFFFF.
    /// </summary>
    public enum XTSupportedTXPatternFLAGS
    {
        XT_FWOPTFLAG_TXPRBS7 = 0x01,
        XT_FWOPTFLAG_TXPRBS9_4 = 0x02,
        XT_FWOPTFLAG_TXPRBS9_5 = 0x04,
        XT_FWOPTFLAG_TXPRBS11 = 0x08,
        XT_FWOPTFLAG_TXPRBS13 = 0x10,
        XT_FWOPTFLAG_TXPRBS15 = 0x20,
        XT_FWOPTFLAG_TXPRBS16 = 0x40,
        XT_FWOPTFLAG_TXPRBS23 = 0x80,
        XT_FWOPTFLAG_TXPRBS31 = 0x100,
        XT_FWOPTFLAG_TXPRBS58 = 0x200,
        XT_FWOPTFLAG_TXUserDefined = 0x400,
        XT_FWOPTFLAG_TXJP083B = 0x800,
        XT_FWOPTFLAG_TXLIN = 0x1000,
        XT_FWOPTFLAG_TXCJT = 0x2000,
        XT_FWOPTFLAG_TXSSPRQ = 0x4000,
        XT_FWOPTFLAG_TXSQ16 = 0x8000,
        XT_FWOPTFLAG_TXSQ32 = 0x10000,
        XT_FWOPTFLAG_TXIEEE2 = 0x20000,
        XT_FWOPTFLAG_TXIEEE4 = 0x40000,
        XT_FWOPTFLAG_TXOIFCEI = 0x80000
    }

    /// <summary>
    /// One bit per channel, with channel n at 1 &lt;&lt; (n - 1); Ch5 is 0x10, and all eight
    /// channels together fill one byte, 0xFF.
    /// </summary>
    public enum UserDefinedFLAGS
    {
        FWOPTFLAG_UserdefinedCh1 = 0x01,
        FWOPTFLAG_UserdefinedCh2 = 0x02,
        FWOPTFLAG_UserdefinedCh3 = 0x04,
        FWOPTFLAG_UserdefinedCh4 = 0x08,
        FWOPTFLAG_UserdefinedCh5 = 0x10,
        FWOPTFLAG_UserdefinedCh6 = 0x20,
        FWOPTFLAG_UserdefinedCh7 = 0x40,
        FWOPTFLAG_UserdefinedCh8 = 0x80
    }

    public enum XTSwingFLAGS
    {
        XT_Swing = 0x01
    }

    /// <summary>
    /// Three tap bits; Pre together with Post gives 0x05.
    /// </summary>
    public enum XTTapsFLAGS
    {
        XT_Pre = 0x01,
        XT_Main = 0x02,
        XT_Post = 0x04
    }

    public enum XTavailabilityFLAGS
    {
        XTavailability = 0x01
    }

    /// <summary>
    /// Same per-channel layout as the user-defined flags: channel n is 1 &lt;&lt; (n - 1), and all
    /// eight channels give 0xFF.
    /// </summary>
    public enum VerticalBathtubFLAGS
    {
        FWOPTFLAG_VerticalBathtubCh1 = 0x01,
        FWOPTFLAG_VerticalBathtubCh2 = 0x02,
        FWOPTFLAG_VerticalBathtubCh3 = 0x04,
        FWOPTFLAG_VerticalBathtubCh4 = 0x08,
        FWOPTFLAG_VerticalBathtubCh5 = 0x10,
        FWOPTFLAG_VerticalBathtubCh6 = 0x20,
        FWOPTFLAG_VerticalBathtubCh7 = 0x40,
        FWOPTFLAG_VerticalBathtubCh8 = 0x80
    }
}
