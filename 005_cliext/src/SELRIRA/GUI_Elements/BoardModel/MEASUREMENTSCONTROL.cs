/*
 * Enumerates bit-error, FEC, SER, JTOL and ITOL measurement items as int values, and attaches
 * metadata to most of them: a DataAnnotations Display order, a System.ComponentModel Description
 * text, a Format string and a Unit string. Values 0 to 167 are set explicitly and mostly come in
 * runs. These runs are plain bit and error counts with their BER figures, instant FEC members with
 * counterparts twelve higher, per-symbol SER triples, and transition counters with counterparts
 * fifteen higher. Above 167 sit the total bit count, a codeword symbol summary and the JTOL and
 * ITOL items, most of them numbered by position. Display Order does not follow the numeric value:
 * the value identifies a member, while the order arranges members for showing.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace SELRIRA.GUI_Elements.BoardModel
{
    /// <summary>
    /// The underlying type is int, the same as the C# default. Enum.GetValues and Enum.GetNames
    /// list members by numeric value, not by declaration, so ToTalBitCount, declared first, comes
    /// out between AccumulatedFEC_SaturatedSymbolError (167) and SERINSTANT (169). The 57 Display
    /// orders here cover 0 to 56 with no gap or repeat. A new displayed member meant to follow all
    /// others takes 57; any other position means shifting the orders after it. Members without a
    /// Display attribute carry no order.
    /// </summary>
    public enum MEASUREMENTSCONTROL : int
    {
        /// <summary>
        /// Value 168 lies outside the 0 to 167 run declared below, yet Display Order 1 places it
        /// second, right after Time. Because 168 is taken here, SERINSTANT further down is set to
        /// 169 by hand.
        /// </summary>
        [Display (Order = 1)]
        [Description("Total Bit Count")]
        [Format("0.0e+000")]
        [Unit("")]
        ToTalBitCount = 168,
        /// <summary>
        /// Explicit numbering starts here at 0 and rises by one per member up to 167, so moving
        /// these declarations around leaves every value unchanged. Read as a .NET custom numeric
        /// format, '0.0e+000' keeps one decimal and a signed three-digit exponent: 1234.5 becomes
        /// 1.2e+003 and 0.000123 becomes 1.2e-004.
        /// </summary>
        [Display(Order = 6)]
        [Description("Bit Count MSB/LSB")]
        [Format("0.0e+000")]
        [Unit("")]
        BitCount = 0,
        /// <summary>
        /// Values 1 to 4 hold instant and total pairs for the MSB half (1, 2) and the LSB half (3,
        /// 4). Their Display orders 11 to 14 put totals before instants and LSB before MSB, so the
        /// LSB total (4) shows at 11 and the MSB instant (1) shows last at 14.
        /// </summary>
        [Display(Order = 14)]
        [Description("Instant Error Count MSB")]
        [Format("0.0e+000")]
        [Unit("")]
        ErrorCount_MSB = 1,
        [Display(Order = 12)]
        [Description("Total Error Count MSB")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedErrorCount_MSB = 2,
        [Display(Order = 13)]
        [Description("Instant Error Count LSB")]
        [Format("0.0e+000")]
        [Unit("")]
        ErrorCount_LSB = 3,
        [Display(Order = 11)]
        [Description("Total Error Count LSB")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedErrorCount_LSB = 4,
        /// <summary>
        /// The combined instant and total error counts, 5 and 6, show at orders 4 and 5. That is
        /// ahead of BitCount at 6 and of every MSB or LSB figure.
        /// </summary>
        [Display(Order = 4)]
        [Description("Instant Error Count")]
        [Format("0.0e+000")]
        [Unit("")]
        ErrorCount = 5,
        [Display(Order = 5)]
        [Description("Total Error Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedErrorCount = 6,
        /// <summary>
        /// This is the only member with unit 's' and the 'F2' format, which fixes two decimals:
        /// 3.14159 becomes 3.14 and 12 becomes 12.00. Display Order 0 puts it first of all.
        /// </summary>
        [Display(Order = 0)]
        [Description("Time")]
        [Format("F2")]
        [Unit("s")]
        Time = 7,
        /// <summary>
        /// Values 8 to 13 pair an Interval BER, described as Instant, with a Realtime BER,
        /// described as Total, for MSB, LSB and combined; the Interval member is even and the
        /// Realtime member odd. Display orders show the combined pair first (Realtime 2, Interval
        /// 3) and the MSB and LSB pairs later, at 7 to 10.
        /// </summary>
        [Display(Order = 9)]
        [Description("Instant BER MSB")]
        [Format("0.0e+000")]
        [Unit("")]
        BER_MSB_Interval = 8,
        [Display(Order = 8)]
        [Description("Total RealTime BER MSB")]
        [Format("0.0e+000")]
        [Unit("")]
        BER_MSB_Realtime = 9,
        [Display(Order = 10)]
        [Description("Instant BER LSB")]
        [Format("0.0e+000")]
        [Unit("")]
        BER_LSB_Interval = 10,
        [Display(Order = 7)]
        [Description("Total RealTime BER LSB")]
        [Format("0.0e+000")]
        [Unit("")]
        BER_LSB_Realtime = 11,
        [Display(Order = 3)]
        [Description("Instant BER")]
        [Format("0.0e+000")]
        [Unit("")]
        BER_Interval = 12,
        [Display(Order = 2)]
        [Description("Total RealTime BER")]  
        [Format("0.0e+000")]
        [Unit("")]
        BER_Realtime = 13,
        /// <summary>
        /// Skew, at value 14, closes the first block and takes order 15, the highest order in that
        /// block. The FEC members that follow start at value 15 and use orders from 16 up.
        /// </summary>
        [Display(Order = 15)]
        [Description("Skew")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_Skew = 14,


////////////////////////////// FEC COUNT //////////////////////////////////
        [Display(Order = 17)]
        [Description("Instant Corrected One Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_Corrected_Ones_Interval = 15,
        /// <summary>
        /// Values 15 to 26 are the instant FEC members, and each has a counterpart exactly 12
        /// higher. For example, Corrected_Zeros_Interval at 16 pairs with
        /// AccumulatedFEC_Corrected_Zeros at 28. Their Display orders fill 16 to 26, except
        /// FEC_ErrorCount_Interval at 38.
        /// </summary>
        [Display(Order = 18)]
        [Description("Instant Corrected Zero Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_Corrected_Zeros_Interval = 16,
        /// <summary>
        /// This member shares the description 'Instant Corrected Bit Count' with
        /// FEC_CorrectedBitCount_Interval (19), so that text cannot tell the two apart; the values
        /// 17 and 19 and the orders 38 and 23 can. Values 29 and 31 in the accumulated run share a
        /// description in the same way.
        /// </summary>
        [Display(Order = 38)]
        [Description("Instant Corrected Bit Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_ErrorCount_Interval = 17,
        [Display(Order = 25)]
        [Description("Instant FEC Symbol Error Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_Symbol_ErrorCount_Interval = 18,
        [Display(Order = 23)]
        [Description("Instant Corrected Bit Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_CorrectedBitCount_Interval = 19,
        [Display(Order = 26)]
        [Description("Instant FEC Symbol Error Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_Symbol_ErrorRate_Interval = 20,
        [Display(Order = 16)]
        [Description("Instant FEC Corrected Bit Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_CorrectedBitRate_Interval = 21,
        [Display(Order = 24)]
        [Description("Instant Codeword Error Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_Frame_ErrorRate_Interval = 22,
        [Display(Order = 21)]
        [Description("Instant UnCorrected Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_CW_UnCorrectedCount_Interval = 23,
        [Display(Order = 19)]
        [Description("Instant Corrected Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_CW_CorrectedCount_Interval = 24,
        [Display(Order = 20)]
        [Description("Instant Processed Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_CW_ProcessedCount_Interval = 25,
        [Display(Order = 22)]
        [Description("Instant Codeword UnCorrected Error Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_CW_UncorrectedErrorRate_Interval = 26,

        /// <summary>
        /// The counterparts of 15 to 26 run from 27 to 38, each 12 above its instant member. Their
        /// Display orders fill 27 to 37, plus 39 for AccumulatedFEC_ErrorCount.
        /// </summary>
        [Display(Order = 27)]
        [Description("Accumulated Corrected Ones Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_Corrected_Ones = 27,
        [Display(Order = 28)]
        [Description("Accumulated Corrected Zeros Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_Corrected_Zeros = 28,
        /// <summary>
        /// Order 39 sets this member apart from the rest of its run, matching the way its instant
        /// partner at 17 takes 38.
        /// </summary>
        [Display(Order = 39)]
        [Description("Accumulated Corrected Bit Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_ErrorCount = 29,

        [Display(Order = 34)]
        [Description("Accumulated FEC Symbol Error Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_Symbol_ErrorCount = 30,

        [Display(Order = 33)]
        [Description("Accumulated Corrected Bit Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_CorrectedBitCount = 31,

        /// <summary>
        /// Members 32 to 34 are named Averaged rather than Accumulated but keep the plus-12
        /// pairing. For example, AveragedFEC_Symbol_ErrorRate at 32 matches
        /// FEC_Symbol_ErrorRate_Interval at 20.
        /// </summary>
        [Display(Order = 37)]
        [Description("Averaged FEC Symbol Error Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        AveragedFEC_Symbol_ErrorRate = 32,

        [Display(Order = 35)]
        [Description("Averaged FEC Corrected Bit Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        AveragedFEC_CorrectedBitRate = 33,

        [Display(Order = 36)]
        [Description("Averaged Codeword Error Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        AveragedFEC_Frame_ErrorRate = 34,

        [Display(Order = 31)]
        [Description("Accumulated UnCorrected Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_CW_UnCorrectedCount = 35,

        [Display(Order = 29)]
        [Description("Accumulated Corrected Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_CW_CorrectedCount = 36,

        [Display(Order = 30)]
        [Description("Accumulated Processed Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_CW_ProcessedCount = 37,

        /// <summary>
        /// This member is named Accumulated but described as 'Averaged UnCorrected Codeword Rate'.
        /// At 38 it pairs with FEC_CW_UncorrectedErrorRate_Interval at 26 and closes that run.
        /// </summary>
        [Display(Order = 32)]
        [Description("Averaged UnCorrected Codeword Rate")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_CW_UncorrectedErrorRate = 38,

        /// <summary>
        /// CW at 39 has no Display attribute, so it takes no place among the ordered members.
        /// </summary>
        [Description("Codeword")]
        [Format("0.0e+000")]
        [Unit("")]
        CW = 39,

        ////////////////////////////// FEC SER COUNT //////////////////////////////////
        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol1 = 40,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol1 = 41,
        /// <summary>
        /// Each symbol's Accumulated Error member pairs '0.00000e+00' with unit '%'. As a .NET
        /// custom format this gives five decimals and a signed two-digit exponent, so 0.000123
        /// becomes 1.23000e-04.
        /// </summary>
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol1 = 42,

        /// <summary>
        /// Per-symbol SER members come in triples (Instant, Accumulated, Accumulated Error) and
        /// carry no Display attribute. For symbols 1 to 15, the Instant value is 40 + 3 × (N − 1):
        /// symbol 2 gives 43, 44 and 45, and symbol 15 gives 82, 83 and 84. The first two members
        /// of each triple use the integer format '0', which rounds 2.6 to 3.
        /// </summary>
        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol2 = 43,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol2 = 44,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol2 = 45,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol3 = 46,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol3 = 47,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol3 = 48,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol4 = 49,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol4 = 50,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol4 = 51,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol5 = 52,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol5 = 53,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol5 = 54,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol6 = 55,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol6 = 56,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol6 = 57,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol7 = 58,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol7 = 59,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol7 = 60,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol8 = 61,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol8 = 62,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol8 = 63,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol9 = 64,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol9 = 65,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol9 = 66,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol10 = 67,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol10 = 68,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol10 = 69,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol11 = 70,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol11 = 71,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol11 = 72,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol12 = 73,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol12 = 74,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol12 = 75,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol13 = 76,
        /// <summary>
        /// Symbols 13 and 14 describe their second member as 'Accumulated Codeword', while every
        /// other symbol from 1 to 31 uses 'Accumulated'.
        /// </summary>
        [Description("Accumulated Codeword")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol13 = 77,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol13 = 78,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol14 = 79,
        [Description("Accumulated Codeword")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol14 = 80,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol14 = 81,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol15 = 82,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol15 = 83,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol15 = 84,

        /// <summary>
        /// Values 85 to 89 sit between symbol 15 and symbol 16 and break the stride-3 layout. A
        /// value computed from a symbol index therefore needs a different base above 15.
        /// </summary>
        [Description("Symbol over 7")]
        [Format("0")]
        [Unit("")]
        SymbolOver7 = 85,
        [Description("Symbol over 15")]
        [Format("0")]
        [Unit("")]
        SymbolOver15 = 86,
        /// <summary>
        /// The '0.0' format keeps one decimal next to the '%' unit, so 12.34 shows as 12.3.
        /// </summary>
        [Description("SER Margin")]
        [Format("0.0")]
        [Unit("%")]
        SERMargin = 87,

        [Description("Post-FEC CER")]
        [Format("0")]
        [Unit("")]
        POSTFECCER = 88,
        [Description("FEC Links")]
        [Format("0")]
        [Unit("")]
        FECLinks = 89,

        /// <summary>
        /// Symbols 16 to 31 resume the triples after the gap, with Instant at 90 + 3 × (N − 16).
        /// Symbol 20 gives 102, 103 and 104, and symbol 31 gives 135, 136 and 137.
        /// </summary>
        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol16 = 90,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol16 = 91,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol16 = 92,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol17 = 93,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol17 = 94,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol17 = 95,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol18 = 96,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol18 = 97,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol18 = 98,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol19 = 99,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol19 = 100,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol19 = 101,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol20 = 102,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol20 = 103,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol20 = 104,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol21 = 105,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol21 = 106,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol21 = 107,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol22 = 108,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol22 = 109,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol22 = 110,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol23 = 111,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol23 = 112,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol23 = 113,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol24 = 114,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol24 = 115,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol24 = 116,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol25 = 117,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol25 = 118,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol25 = 119,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol26 = 120,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol26 = 121,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol26 = 122,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol27 = 123,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol27 = 124,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol27 = 125,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol28 = 126,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol28 = 127,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol28 = 128,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol29 = 129,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol29 = 130,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol29 = 131,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol30 = 132,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol30 = 133,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol30 = 134,

        [Description("Instant")]
        [Format("0")]
        [Unit("")]
        SERSymbol31 = 135,
        [Description("Accumulated")]
        [Format("0")]
        [Unit("")]
        AccumulatedSERSymbol31 = 136,
        [Description("Accumulated Error")]
        [Format("0.00000e+00")]
        [Unit("%")]
        AccumulatedErrorSERSymbol31 = 137,

		/// <summary>
		/// Values 138 to 149 hold twelve counters, one for each ordered pair of distinct values 0
		/// to 3 (4 × 3 = 12). They have no attributes, so a Description, Format, Unit or Display
		/// lookup on them finds none.
		/// </summary>
		FEC_SymbolCount_ZeroToOne = 138,
        FEC_SymbolCount_ZeroToTwo = 139,
        FEC_SymbolCount_ZeroToThree = 140,
        FEC_SymbolCount_OneToZero = 141,
        FEC_SymbolCount_OneToTwo = 142,
        FEC_SymbolCount_OneToThree = 143,
        FEC_SymbolCount_TwoToZero = 144,
        FEC_SymbolCount_TwoToOne = 145,
        FEC_SymbolCount_TwoToThree = 146,
        FEC_SymbolCount_ThreeToZero = 147,
        FEC_SymbolCount_ThreeToOne = 148,
        FEC_SymbolCount_ThreeToTwo = 149,
        /// <summary>
        /// Values 150 to 152 take orders 40 to 42. FEC_BlockCount shares its description with
        /// FEC_CW_ProcessedCount_Interval (25), and AccumulatedFEC_BlockCount below shares its
        /// description with 37.
        /// </summary>
        [Display(Order = 40)]
        [Description("Instant Corrected Bit Error Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_CorrectedBitError = 150,
        [Display(Order = 41)]
        [Description("Instant Processed Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_BlockCount = 151,
        [Display(Order = 42)]
        [Description("Instant Saturated FEC Blocks")]
        [Format("0.0e+000")]
        [Unit("")]
        FEC_SaturatedSymbolError = 152,

        /// <summary>
        /// The run from 153 to 167 mirrors 138 to 152 at a fixed offset of 15. For example,
        /// ZeroToOne moves from 138 to 153 and FEC_SaturatedSymbolError from 152 to 167. Like their
        /// instant partners, the twelve transition counters here carry no attributes.
        /// </summary>
        AccumulatedFEC_SymbolCount_ZeroToOne = 153,
        AccumulatedFEC_SymbolCount_ZeroToTwo = 154,
        AccumulatedFEC_SymbolCount_ZeroToThree = 155,
        AccumulatedFEC_SymbolCount_OneToZero = 156,
        AccumulatedFEC_SymbolCount_OneToTwo = 157,
        AccumulatedFEC_SymbolCount_OneToThree = 158,
        AccumulatedFEC_SymbolCount_TwoToZero = 159,
        AccumulatedFEC_SymbolCount_TwoToOne = 160,
        AccumulatedFEC_SymbolCount_TwoToThree = 161,
        AccumulatedFEC_SymbolCount_ThreeToZero = 162,
        AccumulatedFEC_SymbolCount_ThreeToOne = 163,
        AccumulatedFEC_SymbolCount_ThreeToTwo = 164,
        /// <summary>
        /// Orders 43 to 45 repeat the sequence of the instant trio's orders 40 to 42.
        /// </summary>
        [Display(Order = 43)]
        [Description("Accumulated Corrected Bit Error Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_CorrectedBitError = 165,
        [Display(Order = 44)]
        [Description("Accumulated Processed Codeword Count")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_BlockCount = 166,
        [Display(Order = 45)]
        [Description("Accumulated Saturated FEC Blocks")]
        [Format("0.0e+000")]
        [Unit("")]
        AccumulatedFEC_SaturatedSymbolError = 167,

        /// <summary>
        /// The explicit 169 skips 168, which ToTalBitCount holds. Without it the compiler would
        /// assign 168, one past 167, and C# would accept the duplicate. The two members would then
        /// share a value, and turning 168 back into a name could yield either of them.
        /// </summary>
        [Display(Order = 46)]
        [Description("Instant Codeword Symbol")]
        [Format("0.0e+000")]
        [Unit("")]
        SERINSTANT = 169,
        /// <summary>
        /// From here to ITOLMargin, values come from position: SERACCUMULATED is 170 and each later
        /// member adds one, reaching 180 at ITOLMargin. Inserting, removing or reordering any of
        /// them shifts every value after it.
        /// </summary>
        [Display(Order = 47)]
        [Description("Accumulated Codeword Symbol")]
        [Format("0.0e+000")]
        [Unit("")]
        SERACCUMULATED,
        /// <summary>
        /// At value 171, this member uses '0.0' with '%' instead of the exponent format of the two
        /// members above, so 0.26 shows as 0.3.
        /// </summary>
        [Display(Order = 48)]
        [Description("Accumulated Symbol Error")]
        [Format("0.0")]
        [Unit("%")]
        SERCUMULATIVEERROR,



        ////////////////////////////////////JTOL/////////////////////////////////////
        [Display(Order = 51)]
        [Description("BER")]
        [Format("0.0e+000")]
        [Unit("")]
        JTOLBer,
        /// <summary>
        /// By position, JTOLBer is 172, JTOLAmplitude 173, JTOLFrequency 174, JTOLMargin 175 and
        /// JTOL 176. Display orders instead list Amplitude (49), Frequency (50), BER (51), Result
        /// (52) and Margin (53). The 'g6' format keeps at most six significant digits, so 1234.5678
        /// shows as 1234.57.
        /// </summary>
        [Display(Order = 49)]
        [Description("Amplitude")]
        [Format("g6")]
        [Unit("mV")]
        JTOLAmplitude,
        [Display(Order = 50)]
        [Description("Frequency")]
        [Format("g6")]
        [Unit("KHz")]
        JTOLFrequency, 
        [Display(Order = 53)]
        [Description("JTOL Margin")]
        [Format("g6")]
        [Unit("%")]
        JTOLMargin,
        /// <summary>
        /// JTOL is declared after JTOLMargin yet ordered before it, at 52 against 53.
        /// </summary>
        [Display(Order = 52)]
        [Description("JTOL Result")]
        [Format("0.0e+000")]
        [Unit("")]
        JTOL,

        /// <summary>
        /// ITOL at 177 has no Display attribute, unlike JTOL at 176, so only the three members
        /// after it (178 to 180) take orders, 54 to 56.
        /// </summary>
        [Description("ITOL Result")]
        [Format("0.0e+000")]
        [Unit("")]
        ITOL,
        /// <summary>
        /// This member shares the description 'BER' with JTOLBer, so the text alone does not show
        /// which group a value belongs to.
        /// </summary>
        [Display(Order = 54)]
        [Description("BER")]
        [Format("0.0e+000")]
        [Unit("")]
        ITOLBer,
        /// <summary>
        /// At value 179, this is the only member with unit 'mV rms'; the JTOL amplitude above uses
        /// plain 'mV'.
        /// </summary>
        [Display(Order = 55)]
        [Description("Noise")]
        [Format("g6")]
        [Unit("mV rms")]
        ITOLNoise,
        [Display(Order = 56)]
        [Description("ITOL Margin")]
        [Format("g6")]
        [Unit("%")]
        ITOLMargin,

        /// <summary>
        /// The explicit 181 equals the value that position would give after ITOLMargin at 180, so
        /// nothing overlaps at present. Adding one member between SERACCUMULATED and ITOLMargin
        /// would push ITOLMargin to 181 as well. Symbol 0 sits apart from the triples at 40 to 137,
        /// has a single member with a five-decimal exponent format, and has no Display attribute.
        /// </summary>
        [Description("Symbol 0")]
        [Format("0.00000e+000")]
        [Unit("")]
        SERSymbol0 = 181,
    }

}
