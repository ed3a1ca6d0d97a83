/*
 * Plain data structs with public fields that group transceiver details and pairs of pattern
 * definitions; being value types, assigning one copies every field.
 */
namespace IXROREL.BERT2
{
    /// <summary>
    /// Left uninitialized, the string fields are null, the enum and numeric fields are zero and the
    /// bool fields are false.
    /// </summary>
    public struct Trans_Info
    {
        public IDENTIFIER identifier;
        public POWER_CLASS powerClass;
        public string CLEIcode;
        public CONNECTOR_TYPE connectorType;
        public DEVICE_TECHNOLOGY deviceTech;
        public int wavelength;
        public int wavelengthTol;
        public ushort maxCasePower;
        public bool wavelengthControl;
        public bool cooling;
        public bool tunable;
        public int singleModeFiber;
        public int lengthOM2_50um;
        public int lengthOM3_50um;
        public int lengthOM4;
        public int lengthOM5;
        public int lengthCopper;
        public string vendorName;
        public string OUI;
        public string partNumber;
        public string revision;
        public string serialNumber;
        public string dateCode;
        public string LotCode;
        public string vendorSpecific;
    }

    /// <summary>
    /// Holds two pattern definitions side by side as Pattern1 and Pattern2; the Double variant
    /// below keeps the same pair shape with the double definition type.
    /// </summary>
    public struct UserDefinedPatternDefinition
    {
        public FixedPatternDefinition Pattern1;
        public FixedPatternDefinition Pattern2;
    }

    public struct UserDefinedPatternDoubleDefinition
    {
        public FixedPatternDoubleDefinition Pattern1;
        public FixedPatternDoubleDefinition Pattern2;
    }
}
