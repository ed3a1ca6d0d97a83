using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;


namespace IXROREL.BERT2
{

    /// <summary>
    /// This class shall be used for managing the Bert Acquisition Manager.
    /// Whereever a singal is mentioned in terms of channel "channel" is the index of the channel starting form 0.
    /// That means channel 0 is the first channel which is equivalent to Channel 1 access via the Lab-Application
    /// </summary>
    public class BertAcquisitionManager : IBERT, IConfigurator, ITransceiver
    {
        /// <summary>
        /// Handle to the native manager instance. It is created in the constructor and passed as
        /// the first argument to every native call.
        /// </summary>
        public IntPtr mlbertmgr;
        public string rootPath;
        /// <summary>
        /// All native calls that share mlbertmgr are serialized on this object. Hold it only around
        /// the native call, as the wrappers below do.
        /// </summary>
        public object syncLock;
        /// <summary>
        /// This is used both as the channel count and as a 16-entry field length when decoding
        /// transceiver strings and option bitmasks.
        /// </summary>
        public const int MAXCHANNELS = 16;
        /// <summary>
        /// This caches the last board id read by ReadBoardID. MultiRead reads it to size the FFE
        /// taps segment, so it must be set by Connect or ReadBoardID before MultiRead is called.
        /// </summary>
        private ushort bid;
        public const string DLLPATH = "BertAcquisitionManagerLib.dll";

        #region Native functions
        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_createInstance", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to allocate a memory which will contain the instance of Bert Acquisition Manager
        /// </summary>
        /// <returns>An integer pointer that contains the  address of Bert Acquisition Manager instance</returns>
        public static extern IntPtr createSelriRaManager();

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_destroyInstance", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to free the pointer which points to the memory where the instance of Bert Acquisition Manager is contained
        /// </summary>
        /// <newentry />
        /// <param name="mem">Pointer pointing to the memory where the instance of Bert Acquisition Manager is contained</param>
        public static extern void destroySelriRaManagery(IntPtr mem);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_openConnection", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to open the connection to the Bert Instance using the IP address of the Bert board
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="address">Address of the Board</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS openConnection(IntPtr instance, String address);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_closeConnection", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to close the connection to the Bert Instance
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS closeConnection(IntPtr instance);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_initializeInstance", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to initialize Endpoints from serverAddress
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="m_params">Structure that holds the instance parameters</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS initializeInstance(IntPtr instance, InstanceParams m_params);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_boardIdReader", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read the board id
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="bid">address to recieve board id from bert manager</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiReadBoardID(IntPtr instance, ref UInt16 bid);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_RxEnable", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is receiver 
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">receiver channel index<</param>
        /// <param name="Status">Specifies whether to enable or disbale the receiver value 0(enable), 1(disable)</param> 
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiRxEnable(IntPtr instance, int channel, bool Status);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_TxEnable", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used by Transmitter to enable and disable the transmision from the board
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">transmitter channel index</param>
        /// <param name="Status">Specifies whether to enable or disbale the receiver value 0(enable), 1(disable)</param> 
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiTxEnable(IntPtr instance, int channel, bool Status);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_GetActiveConfig", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get the active configuration from the BERT Instance
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="configSetting">structure to get the active configuration/param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetActiveConfig(IntPtr instance, ref ConfigurationSettings configSetting);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setActiveConfig", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to load the active configuration into BER memory
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="configSetting">structure to set active configuration</param>
        /// <param name="forceUpdate">forceUpdate whether to force or not, 0 for no, 1 for yes</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetActiveConfig(IntPtr instance, ConfigurationSettings configSetting, bool forceUpdate);


        [DllImport(DLLPATH,
           EntryPoint = "mlbertmgr_applyConfiguration", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to apply the active configuration to the BERT Instance
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiApplyConfiguration(IntPtr instance);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setLinerate", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the linerate of the BERT Instance
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="linerate">array of linerates of the channels</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetLineRate(IntPtr instance, double[] linerate, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setEyeMode", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the eye mode, The options are either PAM4(3) or NRZ(2)
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="eyeMode">Signal modulation type NRZ, PAM4</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetEyeMode(IntPtr instance, SIGMODULATION eyeMode, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setClockSource", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to select the clock source that will be used to generate the clock, The options can be internal or external
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="source">Source of the Clock, Internal or external</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetClockSource(IntPtr instance, CLOCKSOURCE source, bool applyConfig, double fin);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_commitConfig", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to make sure that the configuration was successfully applied to the BERT Instance
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiCommitConfig(IntPtr instance);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setTxPattern", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the transmitter pattern
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">TX Channel index</param>
        /// <param name="TXPattern">Transmitter pseudo random pattern PRBS9, PRBS11, PRBS7, PPG_QUAD, CPAT, CJTPAT, PAT8, PAT10, PAT12, PAT16, DPAT, JtPat</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTXPattern(IntPtr instance, int channel, PatternConfig TXPattern, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setRxPattern", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the receiver pattern
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">RX Channel index</param>
        /// <param name="RXPattern">Receiver pseudo random pattern PRBS9, PRBS11, PRBS7, PPG_QUAD, CPAT, CJTPAT, PAT8, PAT10, PAT12, PAT16, DPAT, JtPat </param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed, 0 or 1</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetRXPattern(IntPtr instance, int channel, PatternConfig RXPattern, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setClockMode", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the clock mode
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="clockMode">Clock mode to be set</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetClockMode(IntPtr instance, CLOCKMODE clockMode, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setDivider", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the divider
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="divider">Desired divider</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetDivider(IntPtr instance, int divider, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_getClockOut", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get the value of the output clock
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="freq">frequency of the output clock returned as output</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetClockOut(IntPtr instance, ref double freq);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_assertMonitorFlag", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the status of a monitor flag
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="monitor">monitor flag</param>
        /// <param name="flag">status of the monitor</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiEnableFlag(IntPtr instance, MONITORFLAGS monitor, bool flag);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_singleReadMonitor", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read the values of a single monitor
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="monitor">monitor flag</param>
        /// <param name="value">values read from the monitor</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSingleRead(IntPtr instance, MONITORFLAGS monitor, ushort[] value);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_multiReadMonitor", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read the values of several monitors at once
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="monitorVal">combined monitor flags</param>
        /// <param name="value">values read from the monitors</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiMultiRead(IntPtr instance, int monitorVal, ushort[] value);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_enableMonitor", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable the monitors
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="FlagValue">combined monitor flags</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiEnableMonitor(IntPtr instance, int FlagValue);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_readLOS", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read loss of signal
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="value">loss of signal where bit 0 corresponds to Channel 1</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiReadLOS(IntPtr instance, ref ushort value);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_getInfo", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read the board information
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="board">board information returned as output</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetInfo(IntPtr instance, ref BoardInfo board);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set amplitude
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetAmplitude(IntPtr instance, int channel, int amplitude, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setAdvancedAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set advanced amplitude
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="amplitude">advanced amplitude</param>
        /// <param name="amp">amplitude returned as output</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetAdvancedAmplitude(IntPtr instance, int channel, AdvancedAmplitude amplitude, ref int amp, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setMainTap", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the amplitude tap
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="mainTap">main tap</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetMainTap(IntPtr instance, int channel, int mainTap, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setPreEmphasis", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the pre emphasis
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">Channel index</param>
        /// <param name="preEmphasis">pre emphasis value</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPreEmphasis(IntPtr instance, int channel, int preEmphasis, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setPostEmphasis", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set post emphasis
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">Channel index</param>
        /// <param name="postEmphasis">post emphasis</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPostEmphasis(IntPtr instance, int channel, int postEmphasis, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setInnerEyeLevel", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set inner eye 
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">Channel index</param>
        /// <param name="innerEye">inner eye</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetInnerEyeLevel(IntPtr instance, int channel, int innerEye, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setOutterEyeLevel", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set outter eye
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">Channel index</param>
        /// <param name="outterEye">outter eye</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetOutterEyeValue(IntPtr instance, int channel, int outterEye, bool applyConfig);


        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_setScalingLevel", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set scaling
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">Channel index</param>
        /// <param name="scaling">scaling</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetScalingLevel(IntPtr instance, int channel, int scaling, bool applyConfig);

        [DllImport(DLLPATH,
                    EntryPoint = "mlbertmgr_setGrayCoding", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set gray coding 
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enable">true or false</param>
        /// <param name="applyConfig">Boolean indicating whether to apply the configuration everytime this API is executed</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetGrayCoding(IntPtr instance, bool enable, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_getGrayCoding", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get gray coding state
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="isEnabled">state of graycoding</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetGrayCoding(IntPtr instance, ref bool isEnabled);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_setFECMode", CallingConvention = CallingConvention.StdCall)]
        public static extern BERTMGR_STATUS apiSetFECMode(IntPtr inst, FECMODE mode, FECPATTERN pattern, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_getTxStatus", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get the tx enabled status
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">TX channel index</param>
        /// <param name="isEnabled">True or false whether TX is enabled or not for respective channel</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>

        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetTxStatus(IntPtr instance, int channel, ref bool isEnabled);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_getRxStatus", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get the rx enabled status
        /// </summary>
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">RX channel index</param>
        /// <param name="isEnabled">True or false whether RX is enabled or not for respective channel</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>

        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetRxStatus(IntPtr instance, int channel, ref bool isEnabled);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_StartBERCaptureLoop", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to start BER mode
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channels">channels that are enabled</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiStartBERCaptureLoop(IntPtr inst, UInt16 channels);


        /// <summary>
        /// This entry point returns the number of records written into data, not a BERTMGR_STATUS.
        /// The array is marked [Out] so the filled elements are copied back to the caller's buffer.
        /// </summary>
        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_GetAvailableBERData", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read available BER data in capture loop
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="data">Measured data that contains parameters such as channel, raw BER data, BER value, average mV values and timestamp</param>
        /// <returns>number of measurements that were read</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int apiGetAvailableBERData(IntPtr inst, [Out] MeasurementsData[] data);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_stopBER", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to stop BER mode
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiStopBER(IntPtr inst);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setErrorRate", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the error rate for NRZ
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        ///<param name="channel">channels that are enabled</param>
        ///<param name="rate">error rate that will be set</param>
        ///<param name="actual">actual error rate read back from board</param>
        ///<param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetErrorRate(IntPtr inst, int channel, double rate, ref double actual, bool applyConfig);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_setErrorPattern", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the error for PAM
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channels that are enabled</param>
        /// <param name="error">error that will be set in PAM mode</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetErrorPattern(IntPtr inst, int channel, ErrorStruct error, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_StopErrorInsertion", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to stop error insertion in NRZ and PAM
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiStopErrorInsertion(IntPtr inst, int channel, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_getTxEmulationTapsFromLossAtNyquist", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get the Tx emulation taps by manually entering a specific loss
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="taps">Taps returned in an array</param>
        /// <param name="lossDb">Total loss entered in dB</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetTxEmulationTapsFromLossAtNyquist(IntPtr inst, int[] taps, double lossDb);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_getTxEmulationTapsFromSParams", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get the Tx emulation taps by manually entering a .S2P file
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="taps">Taps returned in an array</param>
        /// <param name="s2pFilePath">S2P path entered as a string</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetTxEmulationTapsFromSParams(IntPtr inst, int[] taps, String s2pFilePath);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_SaveCalibrationValues", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set Calibration Values
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="mode">CALIBRATION_ATTENUATION = 0 , ERROR_CALIBRATION = 1</param>
        /// <param name="Data">array of calibration values</param>
        /// <param name="length">length of the array</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSaveCalibrationValues(IntPtr inst, int channel, int mode, double[] Data, int length, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_SaveOptimalSettings", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to save optimal settings
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="mode">mode of the header save</param>
        /// <param name="Data">array of taps</param>
        /// <param name="length">length of the array</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSaveOptimalSettings(IntPtr inst, int channel, int mode, int[] Data, int length, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_LoadCalibrationValues", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to load calibration values
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="mode">CALIBRATION_ATTENUATION = 0 , ERROR_CALIBRATION = 1</param>
        /// <param name="Data">values returned in an array</param>
        /// <param name="len">length of the array as an output</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiLoadCalibrationValues(IntPtr inst, int channel, int mode, double[] Data, ref int len, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_LoadOptimalSettings", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to load optimal settings
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="mode">FFETAPS_SAVE_LOAD_MODE = 3 , CDR_SAVE_LOAD = 4</param>
        /// <param name="Data">taps returned in an array</param>
        /// <param name="len">length of the array as an output</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiLoadOptimalSettings(IntPtr inst, int channel, int mode, int[] Data, ref int len, bool applyConfig);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_setTapsMode", CallingConvention = CallingConvention.StdCall)]
        public static extern BERTMGR_STATUS apiSetTapsMode(IntPtr inst, TAPSMODE mode, bool applyConfig);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_writeAddress", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to write data register/DSP parameters based on the address
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="address">address</param>
        /// <param name="data">value</param>
        /// <param name="length">length of the array</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiWriteAddress(IntPtr inst, int address, UInt16[] data, int length);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setDSPMode", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set various DSP Options
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="DSPMode">desired DSPMode</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apisetDSPmode(IntPtr inst, int channel, DSPMODE DSPmode, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_GetHistogramData", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get Histogram data
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enabledChannels">enabled channels</param>
        /// <param name="output">array of HistogramData </param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetHistogramData(IntPtr inst, ushort enabledChannels, [In, Out] HistogramData[] output);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_captureHistogramData", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set capture Histogram data
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enabledChannels">enabled channels</param>
        /// <param name="actualEnabled">actual enabled channels</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiCaptureHistogramData(IntPtr inst, ushort enabledChannels, ref ushort actualEnabled);



        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_readHistogramData", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set read Histogram data
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="output">Histogram data</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiReadHistogramData(IntPtr inst, int channel, ref HistogramData output);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_ReadFWOptions", CallingConvention = CallingConvention.StdCall)]
        public static extern BERTMGR_STATUS apiReadFWoption(IntPtr inst, ulong[] Options, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setNoiseLinerate", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set noise line rate
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="linerate">array of linerate</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetNoiseLinerate(IntPtr inst, double[] linerate, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_enableNoise", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable noise 
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="enable">true or false</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiEnableNoise(IntPtr inst, int channel, bool enable, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setNoiseLevel", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set noise level
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="NoiseLevel">noise level</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetNoiseLevel(IntPtr inst, int channel, int NoiseLevel, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setNoiseTxPattern", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the noise TX pattern
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="txPattern">TX Pattern </param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetNoiseTxPattern(IntPtr inst, int channel, PatternConfig txPattern, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setShallowLoopback", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable or disable shallow loopback
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enable">true or false</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetShallowLoopback(IntPtr inst, bool enable, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setNoiseStatus", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set noise status
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enable">true or false</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetNoiseStatus(IntPtr inst, bool enable, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setNoiseBurstRate", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set noise burst rate 
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="burstRate">burst rate</param>
        /// <param name="actual">actual burst rate</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetNoiseBurstrate(IntPtr inst, int channel, double burstRate, ref double actual, bool applyConfig);


        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_ConfigureFECLinks", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to apply the FEC User Link Configuration
        /// </summary>
        /// <newentry />
        /// <param name="inst">instance</param>
        /// <param name="channels">channels to initialize i.eChannel 1, or Channel 2 and so on</param>
        /// <param name="skipReset">True or false</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public static extern BERTMGR_STATUS apiConfigureFECLinks(IntPtr inst, UInt16 channels, bool skipReset, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setUserDefinedPattern", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set user defined pattern
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="userDefinedPattern">User defined pattern as an array</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetUserDefinedPattern(IntPtr inst, int channel, UserDefinedPatternDefinition userDefinedPattern, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_SetUserDefinedDoublePattern", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set user defined pattern double
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="userDefinedPattern">user defined pattern</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetUserDefinedPatternDouble(IntPtr inst, int channel, UserDefinedPatternDoubleDefinition userDefinedPattern, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_SetAFETrim", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set AFETrim
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="value">0,1,2,3,4,5,6</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetAFETrim(IntPtr inst, AFETRIM_OPT val, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_UpdateLicenseKey", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to update license key
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="key">32 byte key as string</param>
        /// <param name="state">License enabled state information</param>
        public static extern void apiUpdateLicenseKey(IntPtr inst, string key, byte[] state);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_ApplyLicense", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to apply license key
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="data">32char key</param>
        /// <param name="macAddress">MAC address</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiApplyLicense(IntPtr inst, byte[] data, string macAddress);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_SetCDRChannelSource", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set CDR
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="option">option</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetCDRChannelSource(IntPtr inst, int option);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_SetCDRDivider", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set CDR divider
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="divider">divider</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetCDRDivider(IntPtr inst, int divider);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setCTLE", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to Set Continuous Time Linear Equalization (CTLE) control parameters.
		/// This functions is for special configuration and not for routine testing.
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">Channel index starting from 0(Channel1)</param>
        /// <param name="CTLE">Desired value of CTLE</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetCTLE(IntPtr instance, int channel, int CTLE, bool applyConfig);


        [DllImport(DLLPATH,
             EntryPoint = "mlbertmgr_SetTXOptimization", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set Tx optimization
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="taps">Desired taps</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTXOptimization(IntPtr inst, short[] taps);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_DetectAdapter", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to detect adapter
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="type">Type of Adapter returned as output</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiDetectAdapter(IntPtr inst, ref ADAPTERTYPEVALUES type);


        /// <summary>
        /// The return value is marshalled as a single byte (I1), unlike most calls here, which use
        /// I4. bankSelect defaults to 0 when callers omit it.
        /// </summary>
        [DllImport(DLLPATH,
                   EntryPoint = "mltxvr_SequentialRead", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to perform sequential read
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="transNum">Address of the transceiver</param>
        /// <param name="pageSelect">Refers to the transceiver device register address where page select needs to be written into</param>
        /// <param name="registerAddress">Transceiver device register address where the value is to be read from</param>
        /// <param name="dataLength">Length of the data</param>
        /// <param name="dataBuffer">Data buffer where read values will be stored in</param>
        /// <param name="bankSelect">Refers to the transceiver device register address where bank select needs to be written into</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern BERTMGR_STATUS apiTransceiverRead(IntPtr inst, int transNum, UInt16 pageSelect, UInt16 registerAddress, UInt16 dataLength, UInt16[] dataBuffer, UInt16 bankSelect = 0);

        /// <summary>
        /// Like the sequential read, this call marshals its status as one byte, and bankSelect
        /// defaults to 0.
        /// </summary>
        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SequentialWrite", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to write to transceiver sequentially
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="transNum">Address of the transceiver</param>
        /// <param name="pageSelect">Refers to the transceiver device register address where page select needs to be written into</param>
        /// <param name="registerAddress">Refers to the transceiver device register address where the data from driver needs to be written into</param>
        /// <param name="dataLength">Length of the data to be written</param>
        /// <param name="dataBuffer">Data that is to be writenn into the device using driver</param>
        /// <param name="bankSelect">Refers to the transceiver device register address where bank select needs to be written into</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern BERTMGR_STATUS apiTransceiverWrite(IntPtr inst, int TransNum, UInt16 pageSelect, UInt16 registerAddress, UInt16 dataLength, UInt16[] dataBuffer, UInt16 bankSelect = 0);



        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetTXOutputDisable", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable and disable the output of TX Outputs
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Status">Specifies whether to enable or disable the TX Output</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTX_OutputDisable(IntPtr inst, int channel, bool Status);

        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetTXDataPathDeInit", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable and disable the data path
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">ch</param>
        /// <param name="Status">Specifies whether to enable or disable the TX Data Path</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTX_DataPathDeInit(IntPtr inst, int channel, bool Status);

        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetTXForceSquelch", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable and disable TX Force Squelch
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Status">Specifies whether to enable or disable the Force Squelch</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTX_ForceSquelch(IntPtr inst, int channel, bool Status);

        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetTXSquelchDisable", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to control whether the squelch on SERDES interface is enabled
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Status">Specifies whether to enable or disable the Squelch For SERDES</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTX_SquelchDisable(IntPtr inst, int channel, bool Status);

        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetTXPolarityFlip", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to control the polarity of data reception
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Status">Specifies whether to invert the polarity mode</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTX_PolarityFlip(IntPtr inst, int channel, bool Status);

        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetTXInputEqualization", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to control the 4 input equalization levels
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="value">0,1,2,3,4,5,6</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetTX_InputEqualization(IntPtr inst, int channel, int value);

        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_GetActiveConfig", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get the active configuration
        /// </summary>
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="configSetting">structure of the transceiver config</param>
        /// <returns> BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetActiveTransceiverConfig(IntPtr inst, ref TransceiverConfigurationSettings configSetting);


        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetRXPolarityFlip", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable and disable RX Polarity Flip
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Status">status value to enable or disable</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetRX_PolarityFlip(IntPtr inst, int channel, bool Status);

        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetRXSquelchDisable", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to control whether the squelch on SERDES interface is enabled
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Status">status value to enable or disable</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetRX_SquelchDisable(IntPtr inst, int channel, bool Status);


        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetRXOutputDisable", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable and disable the output of RX Outputs
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Status">Enable or disable Output Disable</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetRX_OutputDisable(IntPtr inst, int channel, bool Status);


        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetRXPreCursor", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to control the FIR filter taps
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="value">pre cursor value</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetRX_PreCursor(IntPtr inst, int channel, int value);


        [DllImport(DLLPATH,
            EntryPoint = "mltxvr_SetRXPostCursor", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to control the FIR filter taps
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="value">post cursor value</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetRX_PostCursor(IntPtr inst, int channel, int value);

        [DllImport(DLLPATH,
   EntryPoint = "mltxvr_SetRXAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to control the RX OUtput amplitude of the signal with two bits of resolution
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="amplitude">amplitude</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetRX_Amplitude(IntPtr inst, int channel, RX_AMPLITUDE amplitude);

        /// <summary>
        /// This call also marshals its status as a single byte.
        /// </summary>
        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_SetControlPin", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to modify the control pin of hardware device
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="transNum">Address of the transceiver</param>
        /// <param name="cntrl">Pins of hardware device</param>
        /// <param name="Status">Specifies whether to enable or disable the Hardware signal</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I1)]
		public static extern BERTMGR_STATUS apiSetControlPin(IntPtr inst, int transNum, HWSIGNAL_CNTRL cntrl, bool Status);

        /// <summary>
        /// Values must hold 128 entries per requested page. GetMSAValues sizes it that way from
        /// numberOfPages.
        /// </summary>
        [DllImport(DLLPATH,
                   EntryPoint = "mltxvr_GetMSAValues", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is to read the desired MSA pages from the MSA values
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="pages">MSA page</param>
        /// <param name="Values">Values read from the driver based on the pages.
		///	 The size of buffer should be equal to [128 * number of pages]</param>
        /// <param name="numberOfPages">Array of pages from which data should be read.</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetMSAValues(IntPtr inst, PAGE[] pages, ushort[] Values, byte numberOfPages);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_SetExternalAdapterMode", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable the external mode in adapter
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="isEnabled"> True or false</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetExternalAdapterMode(IntPtr inst, bool isEnabled);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_EnablePM", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enable">true or false</param>
        /// <param name="SJenabled">composite jitter - 0(DCD), 1(DCD+DDJ)</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulation(IntPtr inst, bool enable, UInt16 SJenabled, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setPMAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation amplitude
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationAmplitude(IntPtr inst, UInt16 amplitude, bool applyConfig);

        [DllImport(DLLPATH,
                  EntryPoint = "mlbertmgr_setPMFrequency", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation frequency
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="frequency">frequency</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationFrequency(IntPtr inst, UInt64 frequency, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_enablePMRJ", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable phase modulation RJ
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enable">true or false</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationRJ(IntPtr inst, bool enable, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setPMRJAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation RJ amplitude
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationRJAmplitude(IntPtr inst, UInt16 amplitude, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_setPMPhaseShift", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation phase shift
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="shift">shift in point</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationShift(IntPtr inst, UInt16 shift, bool applyConfig);


        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_setPMBUJAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation bu amplitude
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="prbsAmp">prbsAmp in mV</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationPRBSAmplitude(IntPtr inst, UInt16 prbsAmp, bool applyConfig);

        [DllImport(DLLPATH,
          EntryPoint = "mlbertmgr_setPMDataSwing", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation data swing
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="swing">Data swing in mV</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationDataSwing(IntPtr inst, UInt16 swing, bool applyConfig);

        [DllImport(DLLPATH,
          EntryPoint = "mlbertmgr_setPMDataPattern", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set phase modulation data pattern
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="pattern">Data swing in mV</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPhaseModulationDataPattern(IntPtr inst, UInt16 pattern, bool applyConfig);

        [DllImport(DLLPATH,
         EntryPoint = "mlbertmgr_EnableFM", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set frequency modulation
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enable">true or false</param>
        /// <param name="SJenabled">composite jitter - 0(DCD), 1(DCD+DDJ)</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetFrequencyModulation(IntPtr inst, bool enable, UInt16 SJenabled, bool applyConfig);

        [DllImport(DLLPATH,
         EntryPoint = "mlbertmgr_setFMAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set frequency modulation amplitude
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetFrequencyModulationAmplitude(IntPtr inst, UInt16 amplitude, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_setFMFrequency", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set frequency modulation frequency
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="frequency">frequency</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetFrequencyModulationFrequency(IntPtr inst, UInt64 frequency, bool applyConfig);

        [DllImport(DLLPATH,
        EntryPoint = "mlbertmgr_enableFMRJ", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set frequency modulation RJ
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="enable">true or false values</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetFrequencyModulationRJ(IntPtr inst, bool enable, bool applyConfig);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_setFMRJAmplitude", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set frequency modulation RJ amplitude
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetFrequencyModulationRJAmplitude(IntPtr inst, UInt16 amplitude, bool applyConfig);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_setFMPhaseShift", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set frequency modulation phase shift
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="shift">shift</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetFrequencyModulationShift(IntPtr inst, UInt16 shift, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_ApplyToAllTxChannels", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to apply parameters to all tx channels
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="txParams">ConfigurationSettingForAllTX as a struct</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiApplyToAllTxChannels(IntPtr inst, ref ConfigurationSettingForAllTX txParams, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_ApplyToAllRxChannels", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to apply parameters to all rx channels
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="rxParams">ConfigurationSettingForAllRX as a struct</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiApplyToAllRxChannels(IntPtr inst, ref ConfigurationSettingForAllRX rxParams, bool applyConfig);


        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_SetCMISMode", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set CMIS mode
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="status">CMIS mode state value 0, 1, 2, 3, 4</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetCMISMode(IntPtr inst, Int32 status, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_SetLineMode", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set line mode
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="status">Line mode values 0, 1, 2</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetLineMode(IntPtr inst, Int32 status, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_ReadLPModeandResetL", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to get Resset and Low power mode
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="LPMode">Low power value </param>
        /// <param name="ResetL">Reset value</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiReadLPModeandResetL(IntPtr inst, ref bool LPMode, ref bool ResetL, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_GetInsertionCounter", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This functionis to get insertion counter
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="counter">count value</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetInsertionCounter(IntPtr inst, ref Int32 counter, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_getCDRLock", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is to get CDR lock information
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="lockstatus">lock status</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetCDRLock(IntPtr inst, int channel, ref bool lockstatus, bool applyConfig);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_GetVGAgain", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is to perfomr VGA gain
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="gain">gain value</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiGetVGAgain(IntPtr inst, int channel, ref Int32 gain, bool applyConfig);



        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_SetVGAgain", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is to get VGA gain
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="isenabled">integer value represents whether the gain is enabled or not</param>
        /// <param name="gain">gain value</param>
        /// <param name="isSet">integer value represents wether it is doing it for ALB or VGA. 0-ALB, 1-VGA</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetVGAgain(IntPtr inst, int channel, int isenabled, int gain, int isSet, bool applyConfig);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_TapsTuning", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to perfomr taps tunning
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="tunedTaps">original taps</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiTapsTuning(IntPtr inst, int channel, int[] tunedTaps, bool applyConfig);


        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_ReadLPModeandResetandModSelLQDD", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read LP mode and Reset and mod
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="LPMode">low power mode</param>
        /// <param name="ResetL">Reset</param>
        /// <param name="ModeSel">Mode select value</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiReadLPModeandResetandModSelLQDD(IntPtr inst, ref bool LPMode, ref bool ResetL, ref bool ModeSel, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_SetALBPowerSpot", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set ALB powerspot
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="index">index value</param>
        /// <param name="value">value</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetALBPowerSpot(IntPtr inst, int index, int value, bool applyConfig);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_ReadALBPowerSpot", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read ALB powerspot
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="index">index value</param>
        /// <param name="value">value</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiReadALBPowerSpot(IntPtr inst, int index, ref Int32 value, bool applyConfig);

        [DllImport(DLLPATH,
                    EntryPoint = "mlbertmgr_LoadSJCalibrationValues", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to load SJ calibration value
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Data">Array of Values </param>
        /// <param name="length">length of the array</param>
        /// <param name="isPM"><true or false/param>
        /// <param name="forceUpdate">>true or false/param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiLoadSJCalibrationValues(IntPtr inst, UInt16 channel, double[] Data, ref int length, bool isPM, bool forceUpdate);

        [DllImport(DLLPATH,
                    EntryPoint = "mlbertmgr_SetPMAmplitudeUI", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set PM amplitude in UI
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="DDSFreq">DDS frequency</param>
        /// <param name="UI">UI</param>
        /// <param name="applyConfig"> True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetPMAmplitudeUI(IntPtr inst, UInt16 channel, double DDSFreq, double UI, bool applyConfig);

        [DllImport(DLLPATH,
                    EntryPoint = "mlbertmgr_LoadNoiseCalibrationValues", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to load noise calibration value
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="value">array of calibrated values</param>
        /// <param name="len">length of the array</param>
        /// <param name="forceUpdate">>true or false/param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiLoadNoiseCalibrationValues(IntPtr inst, UInt16 channel, double[] value, ref int len, bool forceUpdate);


        [DllImport(DLLPATH,
                    EntryPoint = "mlbertmgr_LoadFrequenciesofCalibration", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to load frequency of calibration
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index</param>
        /// <param name="Data">Array of frequencies</param>
        /// <param name="length">length of the array</param>
        /// <param name="forceUpdate"><true or false/param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiLoadFrequenciesofCalibration(IntPtr inst, UInt16 channel, UInt16[] Data, ref int length, bool forceUpdate);


        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_setMonitorChannel", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set monitor channel state
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel to be set to arm the monitor channel</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetMonitorChannel(IntPtr instance, int channel, bool applyConfig);



        /// <summary>
        /// From here on, several entry points report success as a bool (I1) rather than a
        /// BERTMGR_STATUS. Their wrappers test for false instead of comparing with BERTMGR_SUCCESS.
        /// </summary>
        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_ResetConfigToDefault", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to reset config to default
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>True or false</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool apiResetConfigToDefault(IntPtr instance, bool applyConfig);


        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_ReadEPPS", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to read EPPS
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="EppsActivity"> EPPS activity</param>
        /// <param name="EppsFrequency">EPPS frequncy</param>
        /// <param name="EppsDutyCycle">EPPS duty cycle</param>
        /// <param name="EppsModulationPeriod">EPPS modulation period</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>True or false</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool apiReadEPPS(IntPtr instance, ref int EppsActivity, ref int EppsFrequency, ref int EppsDutyCycle, ref int EppsModulationPeriod, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_EnableEPPSMonitor", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable EPPS Monitor
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="status">indicator whether to enable or disable cna loopback</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>True or false</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool apiEnableEPPSMonitor(IntPtr instance, int status, bool applyConfig);

        [DllImport(DLLPATH,
                   EntryPoint = "mlbertmgr_EnableCNAloopback", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to enable CNA Loopback
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="status">indicator whether to enable or disable cna loopback</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>True or false</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool apiEnableCNAloopback(IntPtr instance, int status, bool applyConfig);

        [DllImport(DLLPATH,
                 EntryPoint = "mlbertmgr_ReadCurrent", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to perform current read
        /// </summary>
        /// <newentry />
        /// <param name="instance">nstance of the Bert Acquisition Manager</param>
        /// <param name="value">measured current returned as output</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>True or false</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool apiReadCurrent(IntPtr instance, ref int value, bool applyConfig);

        /// <summary>
        /// This function is used to get the transceiver pointer and revision
        /// </summary>
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="index">the transceiver index whose pointer is required</param>
        /// <returns> Pointer to the transceiver Object</returns>
        [DllImport(DLLPATH,
        EntryPoint = "mlbertmgr_GetTransPtr", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr apiGetTransPtr(IntPtr instance, int index);

        [DllImport(DLLPATH,
            EntryPoint = "mlbertmgr_SetDaughterCardType", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the daughter card type
        /// </summary>
        /// <newentry />
        /// <param name="instance">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="DCType">type of daughter card</param>
        /// <param name="applyConfig">New config params</param>
        /// <returns>True or false</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool apiSetDaughterCardType(IntPtr instance, DAUGHTERCARD DCType, bool applyConfig);

        [DllImport(DLLPATH,
                  EntryPoint = "mlbertmgr_DetectDaughterCard", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to detect the daughter card
        /// </summary>
        /// <newentry />
        /// <param name="inst">Pointer pointing to the memory location of an instance of the Bert Acquisition Manager</param>
        /// <param name="type">type of daughter card</param>
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool apiDetectDaughterCard(IntPtr inst, ref DAUGHTERCARDVALUES type);

        [DllImport(DLLPATH,
                EntryPoint = "mlbertmgr_RXautodetect", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set Rx auto detection
        /// </summary>
        /// <newentry />
        /// <param name="instance">the instance of the Bert Acquisition Manager</param>
        /// <param name="channel">channel index whose gain should be read</param>
        /// <param name="Status">true or false</param>
        /// <returns>True or false</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiRXautodetect(IntPtr instance, int channel, bool Status);

        [DllImport(DLLPATH,
             EntryPoint = "mlbertmgr_SetLinkTraining", CallingConvention = CallingConvention.StdCall)]
        /// <summary>
        /// This function is used to set the link training
        /// </summary>
        /// <newentry />
        /// <param name="instance">instance</param>
        /// <param name="channel">channel index whose gain should be read</param>
        /// <param name="taps">taps value</param>
        /// <param name="status">status value True or False</param>
        /// <param name="applyConfig">New config params</param>
        /// <returns>BERTMGR_STATUS value which shows whether the procedure was succesful or failed</returns>
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern BERTMGR_STATUS apiSetLinkTraining(IntPtr instance, int channel, int[] taps, bool status, bool applyConfig);

        #endregion


        /// <summary>
        /// This function is used to create an instance of a BertAcquisitionManager
        /// </summary>
        public BertAcquisitionManager()
        {
            // The lock object must exist before any wrapper runs, so it is created ahead of the
            // native instance.
            syncLock = new Object();
            // The native instance is created eagerly. Every later call assumes mlbertmgr is the
            // pointer returned here.
            mlbertmgr = createSelriRaManager();
        }

        /// <summary>
        /// This function is used to destroy an already created instance of a BertAcquisitionManager
        /// </summary>
        ~BertAcquisitionManager()
        {
        }

        /// <summary>
        /// This function is used to connect to the BERT Instance
        /// </summary>
        /// <param name="address">The IP address of the Bert Board</param>
        public Boolean Connect(String address)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                // The address is marshalled as a string to the native connect routine.
                retStatus = openConnection(mlbertmgr, address);
            }
            // Any status other than success throws. The boolean return value can therefore only
            // ever be true.
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            else
            {
                // The board id is read straight after a successful connect because MultiRead
                // depends on the cached bid.
                bid = ReadBoardID();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set channel for monitor channel
        /// </summary>
        /// <param name="channel">channel to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setMonitorChannel(int channel, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetMonitorChannel(mlbertmgr, channel, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to Disconnect from the BERT Instance
        /// </summary>
        public Boolean Disconnect()
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = closeConnection(mlbertmgr);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }


        /// <summary>
        /// This function is used to initialize the instance of the BERT Manager
        /// </summary>
        /// <param name="m_params">The struct that contains the instance parameters</param>
        public Boolean InitializeInstance(InstanceParams m_params)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = initializeInstance(mlbertmgr, m_params);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to read the board id
        /// </summary>
        public ushort ReadBoardID()
        {
            ushort bid = 0;
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiReadBoardID(mlbertmgr, ref bid);
                // The id is stored into the field while the lock is still held, so MultiRead never
                // sees a half-updated id. It is stored even when the status is a failure, and the
                // exception is thrown afterwards.
                this.bid = bid;
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return bid;
        }

        /// <summary>
        /// This function is used to set the RxEnable flag
        /// </summary>
        /// <param name="Status">State of RxEnable flag, 1 for Enable and 0 for Disable</param>
        /// <param name="channel">Selected channel</param>
        public Boolean RXEnable(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiRxEnable(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }


        /// <summary>
        /// This function is used to set the TxEnable flag
        /// </summary>
        /// <param name="Status">State of TxEnable flag, 1 for Enable and 0 for Disable</param>
        /// <param name="channel">Selected channel</param>
        public Boolean TXEnable(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiTxEnable(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to get the TX emulation taps
        /// </summary>
        /// <param name="NyquistValue">Drm </param>
        public int[] GetTXEmulationTaps(double NyquistValue)
        {
            BERTMGR_STATUS retStatus;
            // The caller receives exactly 7 taps. The native routine writes into this preallocated
            // array and may not fill more than its length.
            int[] taps = new int[7];
            lock (syncLock)
            {
                retStatus = apiGetTxEmulationTapsFromLossAtNyquist(mlbertmgr, taps, NyquistValue);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new TXEmulationException();
            }

            return taps;

        }

        /// <summary>
        /// This function is used to get the TX emulation taps
        /// </summary>
        /// <param name="filepath">leave it as empty string</param>
        public int[] GetTXEmulationTaps(string filepath)
        {
            BERTMGR_STATUS retStatus;
            // Same 7-tap buffer as the loss-based overload. Only the source of the taps differs.
            int[] taps = new int[7];
            lock (syncLock)
            {
                retStatus = apiGetTxEmulationTapsFromSParams(mlbertmgr, taps, filepath);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new TXEmulationException();
            }

            return taps;

        }

        /// <summary>
        /// This function is used to get the active configuration
        /// </summary>
        public ConfigurationSettings GetActiveConfiguration()
        {
            BERTMGR_STATUS retStatus;
            // The struct is passed by ref, so the native side fills the fields of this
            // default-initialized value.
            ConfigurationSettings config = new ConfigurationSettings();
            lock (syncLock)
            {
                retStatus = apiGetActiveConfig(mlbertmgr, ref config);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return config;
        }

        public TransceiverConfigurationSettings GetActiveTransceiverConfig()
        {
            BERTMGR_STATUS retStatus;
            TransceiverConfigurationSettings config = new TransceiverConfigurationSettings();
            lock (syncLock)
            {
                retStatus = apiGetActiveTransceiverConfig(mlbertmgr, ref config);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return config;
        }

        public Boolean SetRX_OutputDisable(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetRX_OutputDisable(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        public Boolean SetRX_SquelchDisable(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetRX_SquelchDisable(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        public Boolean SetRX_PolarityFlip(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetRX_PolarityFlip(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }


        public Boolean SetRX_OutputPreCursor(int channel, int value)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetRX_PreCursor(mlbertmgr, channel, value);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }



        public Boolean SetRX_OutputPostCursor(int channel, int value)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetRX_PostCursor(mlbertmgr, channel, value);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        public Boolean SetRX_Amplitude(int channel, RX_AMPLITUDE amplitude)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetRX_Amplitude(mlbertmgr, channel, amplitude);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        public Boolean SetControlPin(int transNum, HWSIGNAL_CNTRL cntrl, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetControlPin(mlbertmgr, transNum, cntrl, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set the Active Configuration
        /// </summary>
        /// <param name="config">The struct that contains the info of the new configuration that shall be set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetActiveConfiguration(ConfigurationSettings config, bool applyConfig = true)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetActiveConfig(mlbertmgr, config, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to apply the configuration to the BERT Instance
        /// </summary>
        public void applyConfiguration()
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiApplyConfiguration(mlbertmgr);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        /// This function is used to set the the linerate on the Bert Instance
        /// </summary>
        /// <param name="linerate">Linerate in Gbits</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setLineRate(double[] linerate, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetLineRate(mlbertmgr, linerate, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        ///This function is used to set the the eye mode on the Bert Instance
        /// </summary>
        /// <param name="eyeMode">Signal modulation type PAM4 or NRZ</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setEyeMode(SIGMODULATION eyeMode, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetEyeMode(mlbertmgr, eyeMode, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set the clock source on the Bert Instance
        /// </summary>
        /// <param name="source">The clock source that shall be used (internal or external)</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <param name="fin">fin</param>
        public void setClockSource(CLOCKSOURCE source, bool applyConfig = false, double fin = 0)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetClockSource(mlbertmgr, source, applyConfig, fin);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        ///This function is used to commit the configuration
        /// </summary>
        public void commitConfig()
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiCommitConfig(mlbertmgr);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set the TXPattern on the Bert Instance
        /// </summary>
        /// <param name="TXPattern">Contains the TxPseudoRandomPattern</param>
        /// <param name="channel">channel to set the pattern</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setTXPattern(int channel, PatternConfig TXPattern, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTXPattern(mlbertmgr, channel, TXPattern, applyConfig);
            }
            // This throws when the driver reports BERTMGR_FAILED, or when the requested pattern is
            // AUTODETECT. In the AUTODETECT case the pattern has already been sent to the driver
            // before the exception is raised. Other non-success statuses do not throw here.
            if (retStatus == BERTMGR_STATUS.BERTMGR_FAILED || TXPattern.pattern == PATTERN.AUTODETECT)
            {
                throw new ConfigurationException();
            }
            return;
        }

        /// <summary>
        ///This function is used to set the RXPattern on the Bert Instance
        /// </summary>
        /// <param name="RXPattern">Contains the RxPseudoRandomPattern</param>
        /// <param name="channel">channel to set the pattern</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setRXPattern(int channel, PatternConfig RXPattern, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetRXPattern(mlbertmgr, channel, RXPattern, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set the amplitude on the Bert Instance
        /// </summary>
        /// <param name="amplitude">Amplitude in mVpp</param>
        /// <param name="channel">channel to set the pattern</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setAmplitude(int channel, int amplitude, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetAmplitude(mlbertmgr, channel, amplitude, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set advanced amplitude on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the advanced amplitude</param>
        /// <param name="amplitude">Advanced amplitude to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public int setAdvancedAmplitude(int channel, AdvancedAmplitude amplitude, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            // The driver writes back the amplitude it actually applied. That value, not the
            // requested one, is returned.
            int amp = 0;
            lock (syncLock)
            {
                retStatus = apiSetAdvancedAmplitude(mlbertmgr, channel, amplitude, ref amp, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("Failed to apply FFE Taps!");
            }
            return amp;
        }

        /// <summary>
        ///This function is used to set the clock mode on the Bert Instance
        /// </summary>
        /// <param name="clockMode">Clock mode to be set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetClockMode(CLOCKMODE clockMode, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetClockMode(mlbertmgr, clockMode, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        /// This function is to set divider
        /// </summary>
        /// <param name="divider">Desired divider</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetDivider(int divider, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetDivider(mlbertmgr, divider, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set main tap on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the main tap</param>
        /// <param name="mainTap">Main tap to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setMainTap(int channel, int mainTap, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetMainTap(mlbertmgr, channel, mainTap, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set pre-emphasis on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the pre emphasis</param>
        /// <param name="preEmphasis">Pre emphasis to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setPreEmphasis(int channel, int preEmphasis, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPreEmphasis(mlbertmgr, channel, preEmphasis, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set post-emphasis on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the post emphasis</param>
        /// <param name="postEmphasis">Post emphasis to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setPostEmphasis(int channel, int postEmphasis, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPostEmphasis(mlbertmgr, channel, postEmphasis, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set inner eye level on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the inner eye</param>
        /// <param name="innerEye">Inner eye to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setInnerEyeLevel(int channel, int innerEye, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetInnerEyeLevel(mlbertmgr, channel, innerEye, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set outter eye level on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the outter eye</param>
        /// <param name="outterEye">Outter eye to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setOutterEyeValue(int channel, int outterEye, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetOutterEyeValue(mlbertmgr, channel, outterEye, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        ///This function is used to set scaling level on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the scaling</param>
        /// <param name="scaling">Scaling to set</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setScalingLevel(int channel, int scaling, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetScalingLevel(mlbertmgr, channel, scaling, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to set gray coding on the Bert Instance
        /// </summary>
        /// <param name="enable">Enable or disable gray coding</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setGrayCoding(bool enable, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetGrayCoding(mlbertmgr, enable, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to get gray coding info
        /// </summary>
        /// <returns>Boolean indicating whether gray coding is enabled or disabled</returns>
        public bool GetGrayCoding()
        {
            BERTMGR_STATUS retStatus;
            bool isEnabled = false;

            lock (syncLock)
            {
                retStatus = apiGetGrayCoding(mlbertmgr, ref isEnabled);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return isEnabled;
        }

        /// <summary>
        ///This function is used to set the FEC mode on the Bert Instance
        /// </summary>
        /// <param name="mode">Desired FECMODE</param>
        /// <param name="pattern">Desired FECPATTERN</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setFECMode(FECMODE mode, FECPATTERN pattern, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetFECMode(mlbertmgr, mode, pattern, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function is used to get the tx status on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the scaling</param>
        /// <returns>Boolean indicating whether the tx operation is enabled for respective channel or not</returns>
        public bool GetTxStatus(int channel)
        {
            BERTMGR_STATUS retStatus;
            bool isEnabled = false;

            lock (syncLock)
            {
                retStatus = apiGetTxStatus(mlbertmgr, channel, ref isEnabled);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return isEnabled;
        }

        /// <summary>
        /// This function is used to get the rx status on the Bert Instance
        /// </summary>
        /// <param name="channel">channel to set the scaling</param>
        /// <returns>Boolean indicating whether the rx operation is enabled for respective channel or not</returns>
        public bool GetRxStatus(int channel)
        {
            BERTMGR_STATUS retStatus;
            bool isEnabled = false;

            lock (syncLock)
            {
                retStatus = apiGetRxStatus(mlbertmgr, channel, ref isEnabled);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return isEnabled;
        }

        /// <summary>
        /// This is used to get the value of output clock
        /// </summary>
        /// <returns>returns the value of output clock</returns>
        public double GetClockOut()
        {
            Double value = 0;
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiGetClockOut(mlbertmgr, ref value);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return value;
        }

        /// <summary>
        ///This function is used to get and set the status of the monitor flags
        /// </summary>
        /// <param name="monitor">MONITOR_ADAPTER, MONITOR_TRANSCEIVER, MONITOR_FFETAPS</param>
        /// <param name="flag">Set the status of the monitor</param>
        public void EnableFlag(MONITORFLAGS monitor, bool flag)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiEnableFlag(mlbertmgr, monitor, flag);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new MonitorException();
            }
        }

        /// <summary>
        /// This function is used to perform single flag read
        /// </summary>
        /// <param name="nChannels">number of channels</param>
        /// <param name="monitor">monitor flags</param>
        /// <returns>Monitor flags value as an array</returns>
        public ushort[] SingleRead(int nChannels, MONITORFLAGS monitor)
        {
            // FFE taps reads take 15 values per channel, and every other monitor takes one value
            // per channel. For example, nChannels = 8 gives 120 entries for MONITOR_FFETAPS and 8
            // for any other flag.
            ushort[] value = new ushort[monitor.Equals(MONITORFLAGS.MONITOR_FFETAPS) ? (15 * nChannels) : nChannels];
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSingleRead(mlbertmgr, monitor, value);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new MonitorException();
            }

            return value;
        }

        /// <summary>
        /// This function is used to perform multi flag read
        /// </summary>
        /// <param name="monitor">monitor flags</param>
        /// <returns>Monitor flags value as an dictionary</returns>
        public Dictionary<MONITORFLAGS, ushort[]> MultiRead(int nChannels, params MONITORFLAGS[] monitor)
        {
            int totalsize = 0;
            int aggregatedFlags = 0;

            // ToDictionary throws ArgumentException if the same flag is passed twice. An empty
            // flag list produces an empty request and an empty result.
            Dictionary<MONITORFLAGS, int> monitorFlagWiseSize = monitor.ToDictionary(
                                                                                flag => flag,
                                                                                flag => nChannels
                                                                            );

            // Fixed-size monitors override the per-channel default whether or not they were
            // requested. Only requested flags are counted in the sum below.
            monitorFlagWiseSize[MONITORFLAGS.MONITOR_ADAPTER] = 26;
            monitorFlagWiseSize[MONITORFLAGS.MONITOR_TRANSCEIVER] = 94;
            monitorFlagWiseSize[MONITORFLAGS.MONITOR_SECOND_TRANSCEIVER] = 94;

            // For the two listed board ids the FFE segment is 27 values per channel; otherwise it
            // is 16 per channel. For example, with nChannels = 4 that is 108 or 64 entries.
            monitorFlagWiseSize[MONITORFLAGS.MONITOR_FFETAPS] = (bid != 5749 && bid != 4749) ?
                                                                    (MAXCHANNELS * nChannels) : (27 * nChannels);

            // The total length and the OR-ed flag mask come only from flags present in monitor.
            // For example, requesting ADAPTER and TRANSCEIVER gives 26 + 94 = 120 entries.
            foreach (var kvp in monitorFlagWiseSize)
            {
                if (monitor.Contains(kvp.Key))
                {
                    totalsize += kvp.Value;
                    aggregatedFlags |= (int)(kvp.Key);
                }
            }

            ushort[] value = new ushort[totalsize];
            lock (syncLock)
            {
                var retStatus = apiMultiRead(mlbertmgr, aggregatedFlags, value);
                // Throwing inside the lock is fine because the lock is released as the exception
                // leaves the block.
                if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
                {
                    throw new MonitorException();
                }
            }

            var result = new Dictionary<MONITORFLAGS, ushort[]>();
            int startPosition = 0;

            // The combined buffer is split in enum value order, not in the order the caller passed
            // the flags. The native side must lay the segments out in that same order, or every
            // segment after the first will be misaligned.
            foreach (MONITORFLAGS flag in Enum.GetValues(typeof(MONITORFLAGS)))
            {
                if (monitor.Contains(flag) && monitorFlagWiseSize.TryGetValue(flag, out int segmentLength))
                {
                    result.Add(flag, new ushort[segmentLength]);
                    Array.Copy(value, startPosition, result[flag], 0, segmentLength);
                    startPosition += segmentLength;
                }
            }

            return result;
        }

        /// <summary>
        ///Thos API configures TetraMB BERT Instance within software to enable multiple settings on parameters
        /// </summary>
        /// <param name="monitor">Monitors are MONITOR_ADAPTER, MONITOR_TRANSCEIVER, MONITOR_FFETAPS</param>
        public void EnableMonitor(params MONITORFLAGS[] monitor)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                // The flags are OR-ed into one bitmask. An empty argument list sends 0.
                int flagValue = 0;
                foreach (var i in monitor)
                {
                    flagValue |= (int)i;
                }
                retStatus = apiEnableMonitor(mlbertmgr, flagValue);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new MonitorException();
            }
        }


        /// <summary>
        ///This function is used to read loss of signal
        /// </summary>
        /// <returns>2 bytes value as LOS where bit 0 corresponds to Channel 1</returns>
        public ushort ReadLOS()
        {
            ushort value = 0;
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiReadLOS(mlbertmgr, ref value);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new MonitorException();
            }
            return value;
        }

        /// <summary>
        ///This function is used to read the board information
        /// </summary>
        public BoardInfo GetBoardInformation()
        {
            BoardInfo info = new BoardInfo();
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiGetInfo(mlbertmgr, ref info);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return info;
        }

        /// <summary>
        /// This function is used to Start BER mode
        /// </summary>
        /// <param name="channels">channel mask bitmap. eg: 0001-1ch, 0011-2ch</param>
        public void StartBERCaptureLoop(UInt16 channels)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiStartBERCaptureLoop(mlbertmgr, channels);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BERException();
            }
        }

        /// <summary>
        /// This measurement data is used to read measurements from BER instance
        /// </summary>
        /// <returns>location where measured data will be stored</returns>
        public MeasurementsData[] GetAvailableBERData()
        {
            // Up to 1024 records can be fetched per call. The array is then trimmed to the count
            // the driver returns, so an empty poll yields a zero-length array. A negative count
            // would make Array.Resize throw.
            MeasurementsData[] refData = new MeasurementsData[1024];

            lock (syncLock)
            {
                int length = apiGetAvailableBERData(mlbertmgr, refData);
                Array.Resize(ref refData, length);
            }

            return refData;
        }

        /// <summary>
        /// This function is used to stop BER mode
        /// </summary>

        public void StopBER()
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiStopBER(mlbertmgr);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BERException();
            }
        }

        /// <summary>
        /// This function is used to set T he error rate for channel
        /// </summary>
        /// <param name="channel">Desired channel</param>
        /// <param name="rate">error rate</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public double SetErrorRate(int channel, double rate, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            double actual = 0;
            lock (syncLock)
            {
                retStatus = apiSetErrorRate(mlbertmgr, channel, rate, ref actual, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
            return actual;
        }

        /// <summary>
        /// This function is used to Error pattern configuration
        /// </summary>
        /// <param name="channel">Desired channel</param>
        /// <param name="error">desired error</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetErrorPattern(int channel, ErrorStruct error, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetErrorPattern(mlbertmgr, channel, error, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
        }

        /// <summary>
        /// this function is used to stop error insertion
        /// </summary>
        /// <param name="channel">Desired channel to stop error insertion</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void StopErrorInsertion(int channel, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiStopErrorInsertion(mlbertmgr, channel, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
        }

        /// <summary>
        /// This function is used to save Calibration values
        /// </summary>
        /// <param name="channel">Desired channel</param>
        /// <param name="mode">CALIBRATION_ATTENUATION = 0 , ERROR_CALIBRATION = 1</param>
        /// <param name="Data">Desired data to be saved in format [Grade, AttRange, atten1, atten2, atten3, clockPower]</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SaveCalibrationValues(int channel, int mode, double[] Data, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                // The length is taken from the array itself, so a null Data throws
                // NullReferenceException before the driver is called.
                retStatus = apiSaveCalibrationValues(mlbertmgr, channel, mode, Data, Data.Length, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
        }

        /// <summary>
        /// This function is used to Save Optimal setttings for CDR or FFE
        /// </summary>
        /// <param name="channel">Desired channel</param>
        /// <param name="mode">FFETAPS_SAVE_LOAD_MODE = 3 , CDR_SAVE_LOAD = 4 , SUBRATE = 5 , READ_CURRENT_FFETAPS = 6 ,APPLY_DFE_TAPS_TO_RX = 7</param>
        /// <param name="Data">Desired settings</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SaveOptimalSettings(int channel, int mode, int[] Data, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSaveOptimalSettings(mlbertmgr, channel, mode, Data, Data.Length, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
        }

        /// <summary>
        /// This function is used to Load Calibration Values
        /// </summary>
        /// <param name="channel">Desired channel</param>
        /// <param name="mode">CALIBRATION_ATTENUATION = 0 , ERROR_CALIBRATION = 1</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>calibration array values fetched from the saved file</returns>
        public double[] LoadCalibrationValues(int channel, int mode, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            // The buffer has room for 6 values, matching the documented six-field calibration
            // format. It is then resized to the length the driver reports. A reported length above
            // 6 would pad the result with zeros rather than carry extra data.
            double[] Data = new double[6];
            int length = 0;
            lock (syncLock)
            {
                retStatus = apiLoadCalibrationValues(mlbertmgr, channel, mode, Data, ref length, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
            Array.Resize(ref Data, length);

            return Data;

        }

        /// <summary>
        /// This function is used to load Optimal Settings
        /// </summary>
        /// <param name="channel">Desired channel</param>
        /// <param name="mode">FFETAPS_SAVE_LOAD_MODE = 3 , CDR_SAVE_LOAD = 4 , SUBRATE = 5 , READ_CURRENT_FFETAPS = 6 , APPLY_DFE_TAPS_TO_RX = 7</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>taps that are saved in file or current read FFE taps</returns>
        public int[] LoadOptimalSettings(int channel, int mode, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            // This is a 12-entry buffer trimmed to the reported length, with the same rules as
            // LoadCalibrationValues.
            int[] Data = new int[12];
            int length = 0;
            lock (syncLock)
            {
                retStatus = apiLoadOptimalSettings(mlbertmgr, channel, mode, Data, ref length, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
            Array.Resize(ref Data, length);

            return Data;

        }

        public void setTapsMode(TAPSMODE mode, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTapsMode(mlbertmgr, mode, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("Failed to apply taps!");
            }
        }

        /// <summary>
        /// This function is used to write data register/DSP parameters based on the address
        /// </summary>
        /// <param name="address">address</param>
        /// <param name="data">value</param>
        /// <param name="length">Length of the array</param>
        public void WriteAddress(int address, UInt16[] data, int length)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiWriteAddress(mlbertmgr, address, data, length);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        ///This function allows similar (but not exact) DSP configurations
        /// </summary>
        /// <param name="channel">channel value</param>
        /// <param name="DSPmode">Desired DSPmode</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void setDSPMode(int channel, DSPMODE DSPmode, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apisetDSPmode(mlbertmgr, channel, DSPmode, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to get histogram data from fpga
        /// </summary>
        /// <param name="channels">channels mask bitmap. eg: 0001-1ch, 0011-2ch</param>
        public HistogramData[] GetHistogramData(UInt16 channels)
        {
            BERTMGR_STATUS retStatus;
            // A fixed 8-entry output array is returned whatever channel mask is passed.
            HistogramData[] output = new HistogramData[8];
            lock (syncLock)
            {
                retStatus = apiGetHistogramData(mlbertmgr, channels, output);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return output;
        }

        /// <summary>
        /// This function is used to capture histogram data from FPGA
        /// </summary>
        /// <param name="channels">channels mask bitmap. eg: 0001-1ch, 0011-2ch</param>
        public UInt16 CaptureHistogramData(UInt16 channels)
        {
            BERTMGR_STATUS retStatus;
            UInt16 actualEnabled = 0;
            lock (syncLock)
            {
                retStatus = apiCaptureHistogramData(mlbertmgr, channels, ref actualEnabled);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return actualEnabled;
        }

        /// <summary>
        /// This function is used to read the histogram data
        /// </summary>
        /// <param name="channel">channel number</param>
        public HistogramData ReadHistogramData(int channel)
        {
            BERTMGR_STATUS retStatus;
            // The values array must be preallocated with 256 entries before the call so the
            // marshaller has a buffer for the native side to fill.
            HistogramData output = new HistogramData() { values = new UInt32[256] };
            lock (syncLock)
            {
                retStatus = apiReadHistogramData(mlbertmgr, channel, ref output);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new BertAcquisitionManagerException();
            }
            return output;
        }

        /// <summary>
        /// This function is used to read Fw options
        /// </summary>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>FW options as FWOptionsDetails structure</returns>
        public FWOptionsDetails ReadFWoption(bool applyConfig)
        {

            BERTMGR_STATUS retStatus;
            // The driver fills 62 option words. Each block below decodes one index; indices not
            // read here are ignored.
            ulong[] Options = new ulong[62];
            lock (syncLock)
            {
                retStatus = apiReadFWoption(mlbertmgr, Options, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            FWOptionsDetails details = new FWOptionsDetails();
            details.SupportedTXPatterns = new List<PATTERN>();
            details.SupportedRXPatterns = new List<PATTERN>();
            details.HighRateDividers = new List<int>();
            details.LowRateDividers = new List<int>();
            details.EyeMode = new Boolean[2];
            details.DSPmodes = new List<DSPMODE>();
            details.DSPAvailability = new Boolean[16];
            details.ClockModes = new List<CLOCKMODE>();
            details.HistogramAvailableChannels = new List<int>();
            details.FFETapsAvailableChannels = new List<int>();
            details.SupportedRXInvert = new List<int>();
            details.SupportedTXInvert = new List<int>();
            details.FECChannels = new List<int>();
            details.BERChannels = new List<int>();
            details.SNRAvailability = new Boolean[4];
            details.SupportedNRZErrorInsertions = new List<ERRORPATTERN>();
            details.SupportedPAMErrorInsertions = new List<ERRORPATTERN>();
            details.SupportedRefClkLowRateDividers = new List<double>();
            details.SupportedRefClkHighRateDividers = new List<double>();
            details.CrosstalkChipTypes = new List<XTChipTypeFLAGS>();
            details.CrosstalkSupportedTXPatterns = new List<PATTERN>();
            details.CrosstalkSupportedTaps = new Boolean[3];
            details.SupportedLowNRZFECModes = new List<FECMODE>();
            details.SupportedLowPAMFECModes = new List<FECMODE>();
            details.SupportedHighNRZFECModes = new List<FECMODE>();
            details.SupportedHighPAMFECModes = new List<FECMODE>();
            details.CDRDividers = new List<int>();
            details.CDRChannelSource = new List<int>();
            details.SupportedAdapters = new List<ADAPTERTYPEVALUES>();
            details.AdapterMonitorAvailability = new List<ADAPTER_MONITOR>();
            details.AdapterVoltageMonitorAvailability = new List<ADAPTER_VOLTAGE_CURRENT_MONITOR>();
            details.AdapterCurrentMonitorAvailability = new List<ADAPTER_VOLTAGE_CURRENT_MONITOR>();
            ulong CTLEAvailability = Options[(int)FWOPTIONS.FWOPT_CTLE];
            // Bit 1 (value 2) of word 0 marks CTLE availability. Bit 0 is not used here.
            details.CTLEAvailability = (CTLEAvailability & 2UL) != 0;

            // Pattern bit i maps to the i-th PATTERN value in ascending numeric order, as
            // Enum.GetValues returns them. Reordering or inserting enum members shifts every
            // decoded pattern.
            PATTERN[] patterns = (PATTERN[])Enum.GetValues(typeof(PATTERN));

            ulong txPatterns = Options[(int)FWOPTIONS.FWOPT_SupportedTXPatterns];
            ulong rxPatterns = Options[(int)FWOPTIONS.FWOPT_SupportedRXPatterns];

            for (int i = 0; i < patterns.Length; i++)
            {
                ulong flagValue = 1UL << i;

                if ((rxPatterns & flagValue) != 0U)
                {
                    details.SupportedRXPatterns.Add(patterns[i]);
                }

                if ((txPatterns & flagValue) != 0)
                {
                    details.SupportedTXPatterns.Add(patterns[i]);
                }
            }

            ulong highRates = Options[(int)FWOPTIONS.FWOPT_MonitorClock_dividers_highrate];
            ulong lowRates = Options[(int)FWOPTIONS.FWOPT_MonitorClock_dividers_lowrate];
            // Bit i selects dividerValues[i]. For example, a mask of 0b0000101 gives dividers 1
            // and 8.
            int[] dividerValues = { 1, 4, 8, 16, 32, 64, 128 };
            for (int i = 0; i < dividerValues.Length; i++)
            {
                ulong flagValue = 1UL << i;

                if ((highRates & flagValue) != 0U)
                {
                    details.HighRateDividers.Add(dividerValues[i]);
                }
                if ((lowRates & flagValue) != 0U)
                {
                    details.LowRateDividers.Add(dividerValues[i]);
                }
            }

            ulong eyeModes = Options[(int)FWOPTIONS.FWOPT_ChipSetup];
            // Bit 4 sets EyeMode[0], bit 3 sets EyeMode[1], and bit 1 marks gray coding. For
            // example, a word of 0x1A sets all three.
            details.EyeMode[0] = (eyeModes & 16UL) != 0U;
            details.EyeMode[1] = (eyeModes & 8UL) != 0U;
            details.GrayCoding = (eyeModes & 2UL) != 0U;

            ulong dspAvailability = Options[(int)FWOPTIONS.FWOPT_DFEavailability];
            ulong dspModesAvailability = Options[(int)FWOPTIONS.FWOPT_DFE];
            int dspAvailChNum = details.DSPAvailability.Length;
            // Each of the first 16 bits of word 5 is the DSP availability of one channel.
            for (int i = 0; i < dspAvailChNum; i++)
            {
                ulong flagValue = 1UL << i;
                details.DSPAvailability[i] = (dspAvailability & flagValue) != 0U;
            }

            // The order of this array is the bit order of word 13. Bit i means dspModes[i] is
            // supported, so entries must not be reordered.
            DSPMODE[] dspModes = { DSPMODE.POR_DSP_MODE_SLC1, DSPMODE.POR_DSP_MODE_SLC1_LDEQ, DSPMODE.POR_DSP_MODE_SLC1_RC_SLC2, DSPMODE.POR_DSP_MODE_SLC1_RC_LDEQ,
                                   DSPMODE.POR_DSP_MODE_SLC1_MPICAN_SLC2, DSPMODE.POR_DSP_MODE_SLC1_RC_MPICAN_LDEQ, DSPMODE.POR_DSP_MODE_SLC1_RC_MPICAN_SLC2,
                                   DSPMODE.POR_DSP_MODE_SLC1_MPICAN_LDEQ, DSPMODE.POR_DSP_MODE_DFE1, DSPMODE.POR_DSP_MODE_DFE1_RC_DFE2, DSPMODE.POR_DSP_MODE_DFE1_MPICAN_DFE2,
                                   DSPMODE.POR_DSP_MODE_DFE1_RC_MPICAN_DFE2, DSPMODE.POR_DSP_MODE_SLC1_BWE_SLC2, DSPMODE.POR_DSP_MODE_SLC1_BWE_RC_SLC2,
                                   DSPMODE.POR_DSP_MODE_DFE1_BWE_DFE2, DSPMODE.POR_DSP_MODE_DFE1_BWE_RC_DFE2 };
            for (int i = 0; i < dspModes.Length; i++)
            {
                ulong flagValue = 1UL << i;
                if ((dspModesAvailability & flagValue) != 0U)
                {
                    details.DSPmodes.Add(dspModes[i]);
                }
            }


            ulong setClocks = Options[(int)FWOPTIONS.FWOPT_ClockOUT];
            // The clock mode bits are not contiguous. Bits 0, 1, 2, 6 and 5 map to the listed
            // modes, and bits 3 and 4 are ignored.
            if ((setClocks & 1UL) != 0U)
            {
                details.ClockModes.Add(CLOCKMODE.REFCLK);
            }
            if ((setClocks & 2UL) != 0U)
            {
                details.ClockModes.Add(CLOCKMODE.MONITORCLK_CH0toCH3);
            }
            if ((setClocks & 4UL) != 0U)
            {
                details.ClockModes.Add(CLOCKMODE.MONITORCLK_CH4toCH7);
            }
            if ((setClocks & 64UL) != 0U)
            {
                details.ClockModes.Add(CLOCKMODE.CDR);
            }
            if ((setClocks & 32UL) != 0U)
            {
                details.ClockModes.Add(CLOCKMODE.CleanCLK);
            }

            ulong externalClock = Options[(int)FWOPTIONS.FWOPT_ExternalClock];
            // External clock availability is true for any nonzero value in word 9.
            details.ExternalClockAvailability = externalClock != 0;

            ulong histogramChannels = Options[(int)FWOPTIONS.FWOPT_Histogram];
            ulong ffeTapsChannels = Options[(int)FWOPTIONS.FWOPT_FFEtaps];


            ulong snrAvailability = Options[(int)FWOPTIONS.FWOPT_SNR];
            // The loop runs once per SNRFLAGS member. SNRAvailability has 4 slots, so an enum with
            // more than 4 members would throw IndexOutOfRangeException.
            for (int i = 0; i < System.Enum.GetValues(typeof(SNRFLAGS)).Length; i++)
            {
                ulong flagValue = 1UL << i;

                details.SNRAvailability[i] = (snrAvailability & flagValue) != 0U;
            }

            ulong rxInvert = Options[(int)FWOPTIONS.FWOPT_RXinvert];
            ulong txInvert = Options[(int)FWOPTIONS.FWOPT_TXinvert];
            ulong fecType = Options[(int)FWOPTIONS.FWOPT_FECtype];
            ulong fecLink = Options[(int)FWOPTIONS.FWOPT_FEClink];

            ulong fecChannels = Options[(int)FWOPTIONS.FWOPT_FEC];

            details.FECType = (((fecType & 1UL) != 0) ? FECtypeFLAGS.SIMLTANEOUS : FECtypeFLAGS.SINGULAR);
            details.FECLink = (((fecLink & 1UL) != 0) ? FEClinkFLAGS.USERCONFIG : FEClinkFLAGS.AUTOCONFIG);

            ulong berChannels = Options[(int)FWOPTIONS.FWOPT_BER];

            ulong supportedLowNRZerrormodes = Options[(int)FWOPTIONS.FWOPT_FEC_NRZ_LOW];
            ulong supportedLowPAMerrormodes = Options[(int)FWOPTIONS.FWOPT_FEC_PAM_LOW];
            ulong supportedHighNRZerrormodes = Options[(int)FWOPTIONS.FWOPT_FEC_NRZ_HIGH];
            ulong supportedHighPAMerrormodes = Options[(int)FWOPTIONS.FWOPT_FEC_PAM_HIGH];

            // Unlike the other loops, FEC modes are tested at the bit given by each enum member's
            // numeric value, not its position. For example, a mode with value 3 is tested against
            // bit 3 (mask 8).
            FECMODE[] supportedModes = (FECMODE[])Enum.GetValues(typeof(FECMODE));
            for (int i = 0; i < supportedModes.Length; i++)
            {
                ulong flagValue = 1UL << (int)supportedModes[i];
                if ((supportedLowNRZerrormodes & flagValue) != 0)
                {
                    details.SupportedLowNRZFECModes.Add(supportedModes[i]);
                }
                if ((supportedLowPAMerrormodes & flagValue) != 0)
                {
                    details.SupportedLowPAMFECModes.Add(supportedModes[i]);
                }

                if ((supportedHighNRZerrormodes & flagValue) != 0)
                {
                    details.SupportedHighNRZFECModes.Add(supportedModes[i]);
                }
                if ((supportedHighPAMerrormodes & flagValue) != 0)
                {
                    details.SupportedHighPAMFECModes.Add(supportedModes[i]);
                }
            }

            ulong lowRefClkDivider = Options[(int)FWOPTIONS.FWOPT_RefClkLowRateDividers];
            ulong highRefClkDivider = Options[(int)FWOPTIONS.FWOPT_RefClkHighRateDividers];

            // Low-rate bits 0 to 3 map to 64, 66, 165 and 170. High-rate bits 0 to 2 map to 165,
            // 170 and 340.
            double[] lowdividerValues = { 64, 66, 165, 170 };
            double[] highdividerValues = { 165, 170, 340 };

            for (int i = 0; i < lowdividerValues.Length; i++)
            {
                ulong flagValue = 1UL << i;

                if ((lowRefClkDivider & flagValue) != 0)
                {
                    details.SupportedRefClkLowRateDividers.Add(lowdividerValues[i]);
                }

            }
            for (int i = 0; i < highdividerValues.Length; i++)
            {
                ulong flagValue = 1UL << i;

                if ((highRefClkDivider & flagValue) != 0)
                {
                    details.SupportedRefClkHighRateDividers.Add(highdividerValues[i]);
                }
            }

            ulong NRZerrorInsertions = Options[(int)FWOPTIONS.FWOPT_NRZErrorInsertion];
            ulong PAMerrorInsertions = Options[(int)FWOPTIONS.FWOPT_PAMErrorInsertion];
            // NRZ and PAM insertion masks share the same bit-to-enum mapping, with bit i being the
            // i-th ERRORPATTERN value.
            ERRORPATTERN[] insertions = (ERRORPATTERN[])Enum.GetValues(typeof(ERRORPATTERN));

            for (int i = 0; i < insertions.Length; i++)
            {
                ulong flagValue = 1UL << i;

                if ((NRZerrorInsertions & flagValue) != 0)
                {
                    details.SupportedNRZErrorInsertions.Add(insertions[i]);
                }
            }

            for (int i = 0; i < insertions.Length; i++)
            {
                ulong flagValue = 1UL << i;

                if ((PAMerrorInsertions & flagValue) != 0)
                {
                    details.SupportedPAMErrorInsertions.Add(insertions[i]);
                }
            }

            ulong xtalkAvail = Options[(int)FWOPTIONS.FWOPT_XTavailability];
            details.CrosstalkAvailability = ((xtalkAvail & 1UL) != 0);

            ulong xtalkChipType = Options[(int)FWOPTIONS.FWOPT_XTChipType];

            XTChipTypeFLAGS[] chiptypes = (XTChipTypeFLAGS[])Enum.GetValues(typeof(XTChipTypeFLAGS));
            for (int i = 0; i < chiptypes.Length; i++)
            {
                ulong flagValue = 1UL << i;
                if ((xtalkChipType & flagValue) != 0)
                {
                    details.CrosstalkChipTypes.Add(chiptypes[i]);
                }
            }

            ulong xtalkTxPatterns = Options[(int)FWOPTIONS.FWOPT_XTSupportedTXPatterns];
            for (int i = 0; i < patterns.Length; i++)
            {
                ulong flagValue = 1UL << i;

                if ((xtalkTxPatterns & flagValue) != 0)
                {
                    details.CrosstalkSupportedTXPatterns.Add(patterns[i]);
                }
            }

            ulong xtalkTaps = Options[(int)FWOPTIONS.FWOPT_XTTapsSupported];
            // CrosstalkSupportedTaps has 3 slots, so XTTapsFLAGS must not have more than 3
            // members.
            int noOftaps = System.Enum.GetValues(typeof(XTTapsFLAGS)).Length;
            for (int i = 0; i < noOftaps; i++)
            {
                ulong flagValue = 1UL << i;
                details.CrosstalkSupportedTaps[i] = (xtalkTaps & flagValue) != 0U;
            }

            ulong xtalkSwing = Options[(int)FWOPTIONS.FWOPT_XTSwing];
            details.CrosstalkSwing = (int)xtalkSwing;
            // This one pass decodes six per-channel masks. Bit i stands for channel index i, from
            // 0 to 15.
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                ulong flagValue = 1UL << i;

                if ((histogramChannels & flagValue) != 0U)
                {
                    details.HistogramAvailableChannels.Add(i);
                }

                if ((ffeTapsChannels & flagValue) != 0U)
                {
                    details.FFETapsAvailableChannels.Add(i);
                }

                if ((rxInvert & flagValue) != 0U)
                {
                    details.SupportedRXInvert.Add(i);
                }

                if ((txInvert & flagValue) != 0U)
                {
                    details.SupportedTXInvert.Add(i);
                }

                if ((fecChannels & flagValue) != 0U)
                {
                    details.FECChannels.Add(i);
                }

                if ((berChannels & flagValue) != 0U)
                {
                    details.BERChannels.Add(i);
                }
            }

            ulong shallowLoopback = Options[(int)FWOPTIONS.FWOPT_ShallowLoopback];
            details.shallowLoopbackAvailability = shallowLoopback != 0;

            ulong PAMAvail = Options[(int)FWOPTIONS.FWOPT_PAMAvailability];
            details.PAMAvailability = PAMAvail;

            ulong adapterFW = Options[(int)FWOPTIONS.FWOPT_Adapter_FW_rev];
            ulong adapterHW = Options[(int)FWOPTIONS.FWOPT_Adapter_HW_rev];

            details.Adapter_FWRev = adapterFW;
            details.Adapter_HWRev = adapterHW;

            ulong adapterTypes = Options[(int)FWOPTIONS.FWOPT_Adapter_Type_Support];

            if((adapterTypes & 1UL) != 0)
            {
                details.SupportedAdapters.Add(ADAPTERTYPEVALUES.ADAPTERTYPE_QDD);
            }
            if ((adapterTypes & 2UL) != 0)
            {
                details.SupportedAdapters.Add(ADAPTERTYPEVALUES.ADAPTERTYPE_QSFP);
            }
            if ((adapterTypes & 4UL) != 0)
            {
                details.SupportedAdapters.Add(ADAPTERTYPEVALUES.ADAPTERTYPE_OSFP);
            }
            if ((adapterTypes & 8UL) != 0)
            {
                details.SupportedAdapters.Add(ADAPTERTYPEVALUES.ADAPTERTYPE_SFP);
            }
            if ((adapterTypes & 16UL) != 0)
            {
                details.SupportedAdapters.Add(ADAPTERTYPEVALUES.ADAPTERTYPE_SFP_DD);
            }

            ulong adapterMonitor = Options[(int)FWOPTIONS.FWOPT_Adapter_Monitor_Availability];

            if ((adapterMonitor & 1UL) != 0)
            {
                details.AdapterMonitorAvailability.Add(ADAPTER_MONITOR.ADAPTER_MONITOR_VOLTAGE);
            }
            if ((adapterMonitor & 2UL) != 0)
            {
                details.AdapterMonitorAvailability.Add(ADAPTER_MONITOR.ADAPTER_MONITOR_CURRENT);
            }
            if ((adapterMonitor & 4UL) != 0)
            {
                details.AdapterMonitorAvailability.Add(ADAPTER_MONITOR.ADAPTER_MONITOR_TEMPERATURE);
            }

            ulong adapterVMonitor = Options[(int)FWOPTIONS.FWOPT_Adapter_Voltage_Monitor_Availability];

            if ((adapterVMonitor & 1UL) != 0)
            {
                details.AdapterVoltageMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCC);
            }
            if ((adapterVMonitor & 2UL) != 0)
            {
                details.AdapterVoltageMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCC1);
            }
            if ((adapterVMonitor & 4UL) != 0)
            {
                details.AdapterVoltageMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCCTX);
            }
            if ((adapterVMonitor & 8UL) != 0)
            {
                details.AdapterVoltageMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCCRX);
            }

            ulong adapterCMonitor = Options[(int)FWOPTIONS.FWOPT_Adapter_Current_Monitor_Availability];

            if ((adapterCMonitor & 1UL) != 0)
            {
                details.AdapterCurrentMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCC);
            }
            if ((adapterCMonitor & 2UL) != 0)
            {
                details.AdapterCurrentMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCC1);
            }
            if ((adapterCMonitor & 4UL) != 0)
            {
                details.AdapterCurrentMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCCTX);
            }
            if ((adapterCMonitor & 8UL) != 0)
            {
                details.AdapterCurrentMonitorAvailability.Add(ADAPTER_VOLTAGE_CURRENT_MONITOR.ADAPTER_VOLTAGEMONITOR_VCCRX);
            }

            ulong adapterTMonitor = Options[(int)FWOPTIONS.FWOPT_Adapter_Temperature_Monitor_Availability];

            details.AdapterTemperatureMonitorAvailability = adapterTMonitor;

            // These two words are copied as raw limits without decoding.
            details.TransceiverMaximumSequentialRead = Options[(int)FWOPTIONS.FWOPT_Transceiver_Maximum_Sequential_Read];
            details.TransceiverMaximumSequentialWrite = Options[(int)FWOPTIONS.FWOPT_Transceiver_Maximum_Sequential_Write];

            ulong cdrChannelSource = Options[(int)FWOPTIONS.FWOPT_CDR_Channel_Source_Availability];
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                ulong flagValue = 1UL << i;

                if ((cdrChannelSource & flagValue) != 0U)
                {
                    details.CDRChannelSource.Add(i);
                }
            }

            // Bit i adds the integer i itself to the list, not a looked-up divider value.
            ulong cdrDividers = Options[(int)FWOPTIONS.FWOPT_CDR_Divider];
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                ulong flagValue = 1UL << i;

                if ((cdrDividers & flagValue) != 0U)
                {
                    details.CDRDividers.Add(i);
                }
            }

            details.VGAavailibility = Options[(int)FWOPTIONS.FWOPT_VGA_AVAILIBILTY];

            details.ALBtype = Options[(int)FWOPTIONS.FWOPT_ALB_TYPE];

            details.ALBratesfixed = Options[(int)FWOPTIONS.FWOPT_ALB_RATES];

            details.ALBVgaSetAvailability = Options[(int)FWOPTIONS.FWOPT_ALB_VGA_GAIN_SET_Availability];

            return details;
        }

        /// <summary>
        ///  This function is used to set the Noise linerate on the Bert Instance
        /// </summary>
        /// <param name="linerate">Linerate in Gbits</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetNoiseLinerate(double[] linerate, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetNoiseLinerate(mlbertmgr, linerate, applyConfig);
            }

            // Only BERTMGR_FAILED throws. Any other non-success status returns false instead.
            if (retStatus == BERTMGR_STATUS.BERTMGR_FAILED)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        ///This function is used to enable or disable noise on the Bert Instance
        /// </summary>
        /// <param name="enable">true to enable noise</param>
        /// <param name="channel">channel to enable or disbale noise</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean EnableNoise(int channel, bool enable, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiEnableNoise(mlbertmgr, channel, enable, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set noise level on the Bert Instance
        /// </summary>
        /// <param name="NoiseLevel">the noise level to be set</param>
        /// <param name="channel">channel to set the noise</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetNoiseLevel(int channel, int NoiseLevel, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetNoiseLevel(mlbertmgr, channel, NoiseLevel, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set noise TX pattern on the Bert Instance
        /// </summary>
        /// <param name="txPattern">TX pattern to be set</param>
        /// <param name="channel">channel to set the patterns</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetNoiseTxPattern(int channel, PatternConfig txPattern, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetNoiseTxPattern(mlbertmgr, channel, txPattern, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        ///   This function is used to enable or disable shallow loopback on the Bert Instance
        /// </summary>
        /// <param name="enable">true to enable shallow loopback</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetShallowLoopback(bool enable, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetShallowLoopback(mlbertmgr, enable, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set noise status on the Bert Instance.
        /// </summary>
        /// <param name="enable">true to set the noise status</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetNoiseStatus(bool enable, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetNoiseStatus(mlbertmgr, enable, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set the noise burst rate on the Bert Instance
        /// </summary>
        /// <param name="burstRate">the noise burst rate to use</param>
        /// <param name="channel">channel to set the burst rate</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <returns>the actual burst rate</returns>
        public double SetNoiseBurstRate(int channel, double burstRate, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            double actual = 0;

            lock (syncLock)
            {
                retStatus = apiSetNoiseBurstrate(mlbertmgr, channel, burstRate, ref actual, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return actual;
        }

        /// <summary>
        /// This function is used to configure and initialize FEC link
        /// </summary>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void ConfigureFECLinks(ushort channels, bool skipReset, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiConfigureFECLinks(mlbertmgr, channels, skipReset, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        /// This function is used to set the user defined pattern
        /// </summary>
        /// <param name="channel">Channel number, 0 indexed</param>
        /// <param name="userDefinedPattern">desired pattern as UserDefinedPatternDefinition structure</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetUserDefinedPattern(int channel, UserDefinedPatternDefinition userDefinedPattern, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetUserDefinedPattern(mlbertmgr, channel, userDefinedPattern, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set the user defined pattern
        /// </summary>
        /// <param name="channel">Channel number, 0 indexed</param>
        /// <param name="userDefinedPattern">desired pattern as UserDefinedPatternDoubleDefinition structure</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetUserDefinedPatternDouble(int channel, UserDefinedPatternDoubleDefinition userDefinedPattern, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetUserDefinedPatternDouble(mlbertmgr, channel, userDefinedPattern, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        ///   This function is used to Set AFETrim
        /// </summary>
        /// <param name="value">Refer AFETRIM_OPT</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetAFETrim(AFETRIM_OPT value, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetAFETrim(mlbertmgr, value, applyConfig);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }

            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to update license
        /// </summary>
        /// <param name="key">License key</param>
        /// <returns>Result</returns>
        public Byte[] UpdateLicenseKey(String key)
        {
            // The driver writes 16 state bytes. No status is returned, so the result must be
            // checked by inspecting the bytes.
            byte[] states = new byte[16];
            lock (syncLock)
            {
                apiUpdateLicenseKey(mlbertmgr, key, states);
            }
            return states;
        }

        /// <summary>
        ///  This function is used to apply license
        /// </summary>
        /// <param name="data">32char license key</param>
        /// <returns>True - success, false - failed</returns>
        public bool ApplyLicense(byte[] data, String macAddress)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiApplyLicense(mlbertmgr, data, macAddress);
            }
            // This reports failure through the return value instead of throwing, unlike most
            // wrappers.
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to get the transceiver pointer and revision
        /// </summary>
        /// <param name="index">the transceiver index whose pointer is required</param>
        /// <returns>the transceiver Object</returns>
        public IntPtr GetTransPtr(int index)
        {
            lock (syncLock)
            {
                // The returned pointer is handed to the caller as-is. The caller must not free it,
                // because it is obtained from the manager instance.
                return (apiGetTransPtr(mlbertmgr, index));
            }
        }


        /// <summary>
        ///  This function is used to select the source for recreation of clock
        /// </summary>
        /// <param name="option">The option 0 - dc_d, 1 - ch0_Data, 2 - ch1_data, 3- clockout</param>
        public void SetCDRsource(int option)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetCDRChannelSource(mlbertmgr, option);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        /// This function is used to set the divider for the clock recreation after the source is selected
        /// </summary>
        /// <param name="divider">Divider</param>
        public void SetCDRdivider(int divider)
        {
            BERTMGR_STATUS retStatus;

            lock (syncLock)
            {
                retStatus = apiSetCDRDivider(mlbertmgr, divider);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to set the Continuous Time Linear Equalizer (CTLE), used to equalize the Signal
        /// The CTLE is optimized for best performance for 56G NRZ signal
        /// </summary>
        /// <param name="channel">channel number</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <param name="CTLE">Level of CTLE(0-15)</param>
        public void SetCTLE(int channel, int CTLE, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetCTLE(mlbertmgr, channel, CTLE, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to perform transmitter optimization using EDIF
        /// </summary>
        /// <param name="taps">Current TX taps</param>
        public void SetTXOptimization(short[] taps)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTXOptimization(mlbertmgr, taps);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new TXOptimizationException();
            }
        }

        /// <summary>
        /// This function is used to detect and get adapter type
        /// </summary>
        /// <returns>Gets the detected adapter type</returns>
        public ADAPTERTYPEVALUES DetectAdapter()
        {
            BERTMGR_STATUS retStatus;
            ADAPTERTYPEVALUES type = ADAPTERTYPEVALUES.ADAPTERTYPE_UNDETECTED;
            lock (syncLock)
            {
                retStatus = apiDetectAdapter(mlbertmgr, ref type);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return type;
        }

        /// <summary>
        /// This function is used to detect and get daughter card type
        /// </summary>
        /// <returns>Gets the detected Daughter card type</returns>
        public DAUGHTERCARDVALUES DetectDaughterCard()
        {
            bool retStatus = false;
            DAUGHTERCARDVALUES type = DAUGHTERCARDVALUES.DAUGHTERTYPE_UNKNOWN;
            lock (syncLock)
            {
                retStatus = apiDetectDaughterCard(mlbertmgr, ref type);
            }
            if (retStatus != true)
            {
                throw new ConfigurationException();
            }
            return type;
        }

        /// <summary>
        ///   This function is used to Rx autodetect
        /// </summary>
        /// <param name="channel">Channel number, 0 indexed</param>
        /// <param name="isAutoDetect">This parameter is used to select whether to use the status flag or to use the the channel param</param>
        /// <param name="Status">True - Auto detection of this channel should be enabled, False - Auto detection of this channel should be disabled</param>
        public void RXautodetect(int channel, bool isAutoDetect, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiRXautodetect(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to read the transceiver information
        /// </summary>
        /// <param name="transNum">Transceiver number</param>
        /// <returns>Gets the transceiver info</returns>
        public Trans_Info ReadTransceiverInfo(int transNum)
        {
            Trans_Info info = new Trans_Info();
            ushort[] dataBuffer = new ushort[128], dataBuffer2 = new ushort[24];
            lock (syncLock)
            {
                // Page 0 upper area: 128 values starting at register 128. Buffer index i
                // corresponds to register 128 + i.
                if (apiTransceiverRead(mlbertmgr, transNum, 0, 128, 128, dataBuffer) != BERTMGR_STATUS.BERTMGR_SUCCESS)
                {
                    throw new ConfigurationException();
                }
                // Page 1: 24 values starting at register 132. Buffer index j corresponds to
                // register 132 + j.
                if (apiTransceiverRead(mlbertmgr, transNum, 1, 132, 24, dataBuffer2) != BERTMGR_STATUS.BERTMGR_SUCCESS)
                {
                    throw new ConfigurationException();
                }
            }

            info.identifier = (IDENTIFIER)dataBuffer[0];
            String Vname = "", OUI = "", PN = "", rev = "", SN = "", DC = "", LC = "", CLEI = "";
            // One pass builds every fixed-width text field. The vendor name, part number and
            // serial number take 16 characters each; the revision and lot code take 2, the OUI 3
            // bytes, the date code 6 and the CLEI code 10.
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                Vname += (Convert.ToChar(dataBuffer[1 + i])).ToString();
                PN += (Convert.ToChar(dataBuffer[20 + i]));
                SN += (Convert.ToChar(dataBuffer[38 + i]));
                if (i < 2)
                {
                    rev += (Convert.ToChar(dataBuffer[36 + i]));
                    LC += (Convert.ToChar(dataBuffer[60 + i]));
                }
                if (i < 3)
                    OUI += dataBuffer[17 + i].ToString("X2");
                if (i < 6)
                    DC += (Convert.ToChar(dataBuffer[54 + i]));
                if (i < 10)
                    CLEI += (Convert.ToChar(dataBuffer[62 + i]));
            }
            info.vendorName = Vname.TrimEnd(' ');
            info.OUI = OUI.TrimEnd(' ');
            info.partNumber = PN.TrimEnd(' ');
            // The revision is not trimmed, so trailing spaces are kept.
            info.revision = rev;
            info.serialNumber = SN.TrimEnd(' ');
            info.dateCode = DC.TrimEnd(' ');
            info.LotCode = LC.TrimEnd(' ');
            info.CLEIcode = CLEI.TrimEnd(' ');

            //Register A-0
            info.powerClass = ((POWER_CLASS)(dataBuffer[72] >> 5));
            info.maxCasePower = dataBuffer[73];
            info.lengthCopper = dataBuffer[74];
            info.connectorType = (CONNECTOR_TYPE)dataBuffer[75];

            info.deviceTech = (DEVICE_TECHNOLOGY)(dataBuffer[84]);

            //Register B-0
            info.singleModeFiber = (dataBuffer2[0] & 0x3F) * (((dataBuffer2[0] & 0xC0) == 0) ? 100 : (((dataBuffer2[0] & 0xC0) == 0x40) ? 1000 : 1));
            // These three lengths are stored in units of 2. For example, a raw 25 gives 50.
            info.lengthOM5 = dataBuffer2[1] * 2;
            info.lengthOM4 = dataBuffer2[2] * 2;
            info.lengthOM3_50um = dataBuffer2[3] * 2;
            info.lengthOM2_50um = dataBuffer2[4];

            // The two bytes form a big-endian 16-bit value, which is divided using integer
            // division. For example, 0x66 and 0x3C give 26172 / 20 = 1308.
            info.wavelength = ((dataBuffer2[6] << 8 & 0xFF00) | (dataBuffer2[7] & 0xFF)) / 20;
            // This uses the same big-endian composition, divided by 200 with integer division.
            info.wavelengthTol = ((dataBuffer2[8] << 8 & 0xFF00) | (dataBuffer2[9] & 0xFF)) / 200;

            info.cooling = ((dataBuffer2[13] & 0x80) == 0x80);
            // Bit 7 of the last page 1 byte marks wavelength control and bit 6 marks tunable.
            info.wavelengthControl = ((dataBuffer2[23] & 0x80) == 0x80);
            info.tunable = ((dataBuffer2[23] & 0x40) == 0x40);

            return info;
        }

        /// <summary>
        /// This function is used to read basic Transceiver info
        /// </summary>
        /// <param name="transNum">Transceiver number</param>
        /// <returns>Returns basic Transceiver info</returns>
        public TransBasicInfo ReadTransceiverBasicInfo(int transNum)
        {
            TransBasicInfo info = new TransBasicInfo();
            BERTMGR_STATUS retStatus;
            info.SN = "";
            ushort[] snBuffer = new ushort[MAXCHANNELS];
            ushort[] MSAbuffer = new ushort[1];
            ushort[] FUNCTbuffer = new ushort[1];
            lock (syncLock)
            {
                // The serial number is 16 characters from register 166 on page 0.
                retStatus = apiTransceiverRead(mlbertmgr, transNum, 0, 166, MAXCHANNELS, snBuffer);
                // The three statuses are combined with bitwise OR before one check, so any
                // non-success bit from any read leads to the throw.
                retStatus |= apiTransceiverRead(mlbertmgr, transNum, 0, 1, 1, MSAbuffer);
                retStatus |= apiTransceiverRead(mlbertmgr, transNum, 1, 145, 1, FUNCTbuffer);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            else
            {
                for (int i = 0; i < MAXCHANNELS; i++)
                {
                    info.SN += (Convert.ToChar(snBuffer[i])).ToString();
                }
                info.MSArev = (byte)MSAbuffer[0];
                info.SN = info.SN.TrimEnd(' ');
                // Bits 0 to 2 of page 1 register 145 describe the three auxiliary monitors.
                info.AUX1_isTEC = ((FUNCTbuffer[0] & 0x01) == 0x01);
                info.AUX2_isTEC = ((FUNCTbuffer[0] & 0x02) == 0x02);
                info.AUX3_isVCC = ((FUNCTbuffer[0] & 0x04) == 0x04);
            }

            return info;
        }

        /// <summary>
        /// This function is used to get the MSA values
        /// </summary>
        /// <param name="numberOfPages">Number of pages</param>
        /// <param name="pages">MSA page</param>
        /// <returns>Returns the values at the specified pages</returns>
        public ushort[] GetMSAValues(PAGE[] pages, byte numberOfPages)
        {
            BERTMGR_STATUS retStatus;
            // numberOfPages is a byte, so the buffer is at most 255 × 128 = 32640 entries.
            ushort[] Values = new ushort[128 * numberOfPages];
            lock (syncLock)
            {
                retStatus = apiGetMSAValues(mlbertmgr, pages, Values, numberOfPages);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return Values;
        }


        /// <summary>
        /// This function is used to set external adapter mode
        /// </summary>
        /// <param name="isEnabled">if set to true external adapter is set</param>
        /// <returns>true if successful otherwise false</returns>
        public Boolean SetExternalAdapterMode(bool isEnabled)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetExternalAdapterMode(mlbertmgr, isEnabled);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to enable or diable the TX Output
        /// </summary>
        /// <param name="Status">True - Not disabled, False - disabled</param>
        /// <param name="channel">channel</param>
        /// <returns>Returns TX Output_disable status</returns>
        public Boolean SetTX_OutputDisable(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTX_OutputDisable(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set enable/disable the TX data path
        /// </summary>
        /// <param name="Status">True - Enable, False - Disable</param>
        /// <param name="channel">channel</param>
        /// <returns>Returns TX Data Path status</returns>
        public Boolean SetTX_DataPathDeInit(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTX_DataPathDeInit(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set enable or disable force squelch
        /// </summary>
        /// <param name="Status">True - Enable, False - Disable</param>
        /// <param name="channel">channel</param>
        /// <returns>Returns TX Force squelch status</returns>
        public Boolean SetTX_ForceSquelch(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTX_ForceSquelch(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to enable or disable squelch
        /// </summary>
        /// <param name="Status">True - Enable, False - Disable</param>
        /// <param name="channel">channel</param>
        /// <returns>Returns TX squelch status</returns>
        public Boolean SetTX_SquelchDisable(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTX_SquelchDisable(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to enable or disable polarity invert
        /// </summary>
        /// <param name="Status">True - Enable, False - Disable</param>
        /// <param name="channel">channel</param>
        /// <returns>Returns TX polarity inversion status</returns>
        public Boolean SetTX_PolarityFlip(int channel, bool Status)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTX_PolarityFlip(mlbertmgr, channel, Status);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to adjust the Fixed Input Equalization value
        /// </summary>
        /// <param name="value">equalization value(0-15)</param>
        /// <param name="channel">channel</param>
        /// <returns>Returns TX Input Equalization rate</returns>
        public Boolean SetTX_InputEqualization(int channel, int value)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetTX_InputEqualization(mlbertmgr, channel, value);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to read data from the driver
        /// </summary>
        /// <param name="bankSelect">Refers to the transceiver device register address where bank select needs to be written into</param>
        /// <param name="dataBuffer">refers to the parameter is the buffer provided by user to read the data from driver</param>
        /// <param name="dataLength">Length of the data to be read</param>
        /// <param name="registerAddress">Refers to the transceiver device register address where the data from driver needs to be read from</param>
        /// <param name="pageSelect">Refers to the transceiver device register address where page select needs to be written into</param>
        /// <param name="transNum">Address of the transceiver</param>
        /// <returns>TRUE - success, FALSE - failed</returns>
        public Boolean TransceiverRead(int transNum, UInt16 pageSelect, UInt16 registerAddress, UInt16 dataLength, UInt16[] dataBuffer, UInt16 bankSelect)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiTransceiverRead(mlbertmgr, transNum, pageSelect, registerAddress, dataLength, dataBuffer, bankSelect);
            }
            // Only BERTMGR_FAILED throws. Other non-success statuses return false so the caller
            // can retry or inspect the result.
            if (retStatus == BERTMGR_STATUS.BERTMGR_FAILED)
            {
                throw new TransceiverException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }


        /// <summary>
        /// This function is used to write to transceiver sequentially
        /// </summary>
        /// <param name="bankSelect">Refers to the transceiver device register address where bank select needs to be written into</param>
        /// <param name="dataBuffer">refers to the parameter is the buffer provided by user to read the data from driver</param>
        /// <param name="dataLength">Length of the data to be read</param>
        /// <param name="registerAddress">Refers to the transceiver device register address where the data from driver needs to be read from</param>
        /// <param name="pageSelect">Refers to the transceiver device register address where page select needs to be written into</param>
        /// <param name="transNum">Address of the transceiver</param>
        /// <returns>TRUE - success, FALSE - failed</returns>
        public Boolean TransceiverWrite(int transNum, UInt16 pageSelect, UInt16 registerAddress, UInt16 dataLength, UInt16[] dataBuffer, UInt16 bankSelect)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiTransceiverWrite(mlbertmgr, transNum, pageSelect, registerAddress, dataLength, dataBuffer, bankSelect);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new TransceiverException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set phase modulation amplitude
        /// </summary>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationAmplitude(UInt16 amplitude, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationAmplitude(mlbertmgr, amplitude, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply phase modulation amplitude");
            }
        }

        /// <summary>
        /// This function is used to set phase modulation frequency
        /// </summary>
        /// <param name="frequency">frequency</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationFrequency(ulong frequency, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationFrequency(mlbertmgr, frequency, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply phase modulation frequency");
            }
        }


        /// <summary>
        /// This function is used to enable phase modulation RJ 
        /// </summary>
        /// <param name="enable">true or false</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationRJ(bool enable, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationRJ(mlbertmgr, enable, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("enable phase modulation RJ");
            }
        }

        /// <summary>
        /// This function is used to set phase modulation RJ amplitude
        /// </summary>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationRJAmplitude(UInt16 amplitude, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationRJAmplitude(mlbertmgr, amplitude, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply phase modulation RJ amplitude");
            }
        }

        /// <summary>
        /// This function is used to set phase modulation phase shift
        /// </summary>
        /// <param name="shift">shift in point</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationShift(UInt16 shift, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationShift(mlbertmgr, shift, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply phase modulation shift");
            }
        }

        /// <summary>
        /// This function is used to set phase modulation bu amplitude
        /// </summary>
        /// <param name="prbsAmp">prbsAmp in mV</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationPRBSAmplitude(UInt16 prbsAmp, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationPRBSAmplitude(mlbertmgr, prbsAmp, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply phase modulation pattern amplitude");
            }
        }

        /// <summary>
        /// This function is used to set phase modulation data swing
        /// </summary>
        /// <param name="swing">Data swing in mV</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationDataSwing(UInt16 swing, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationDataSwing(mlbertmgr, swing, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply phase modulation data swing");
            }
        }

        /// <summary>
        /// This function is used to set phase modulation data pattern
        /// </summary>
        /// <param name="pattern">Data swing in mV</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulationDataPattern(UInt16 pattern, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulationDataPattern(mlbertmgr, pattern, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply phase modulation data swing");
            }
        }

        /// <summary>
        /// This function is used to set frequency modulation
        /// </summary>
        /// <param name="enable">true or false</param>
        /// <param name="SJenabled">composite jitter - 0(DCD), 1(DCD+DDJ)</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetFrequencyModulation(bool enable, UInt16 SJenabled, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetFrequencyModulation(mlbertmgr, enable, SJenabled, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("enable frequency modulation");
            }
        }

        /// <summary>
        /// This function is used to set frequency modulation amplitude
        /// </summary>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetFrequencyModulationAmplitude(UInt16 amplitude, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetFrequencyModulationAmplitude(mlbertmgr, amplitude, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply frequency modulation amplitude");
            }
        }

        /// <summary>
        /// This function is used to set frequency modulation frequency
        /// </summary>
        /// <param name="frequency">frequency</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetFrequencyModulationFrequency(ulong frequency, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetFrequencyModulationFrequency(mlbertmgr, frequency, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply frequency modulation frequency");
            }
        }

        /// <summary>
        /// This function is used to set frequency modulation RJ
        /// </summary>
        /// <param name="enable">true or false values</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetFrequencyModulationRJ(bool enable, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetFrequencyModulationRJ(mlbertmgr, enable, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("enable frequency modulation RJ");
            }
        }

        /// <summary>
        /// This function is used to set frequency modulation RJ amplitude
        /// </summary>
        /// <param name="amplitude">amplitude</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetFrequencyModulationRJAmplitude(UInt16 amplitude, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetFrequencyModulationRJAmplitude(mlbertmgr, amplitude, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply frequency modulation RJ amplitude");
            }
        }

        /// <summary>
        /// This function is used to set frequency modulation phase shift
        /// </summary>
        /// <param name="shift">shift</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetFrequencyModulationShift(UInt16 shift, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetFrequencyModulationShift(mlbertmgr, shift, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply frequency modulation shift");
            }
        }

        /// <summary>
        /// This function is used to apply parameters to all tx channels
        /// </summary>
        /// <param name="txParams">ConfigurationSettingForAllTX as a struct</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public ConfigurationSettingForAllTX ApplyToAllTxChannels(ConfigurationSettingForAllTX txParams, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                // The struct is passed by ref and returned, so any values the driver adjusts reach
                // the caller.
                retStatus = apiApplyToAllTxChannels(mlbertmgr, ref txParams, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return txParams;
        }

        /// <summary>
        /// This function is used to apply parameters to all rx channels
        /// </summary>
        /// <param name="rxParams">ConfigurationSettingForAllRX as a struct</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public ConfigurationSettingForAllRX ApplyToAllRxChannels(ConfigurationSettingForAllRX rxParams, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiApplyToAllRxChannels(mlbertmgr, ref rxParams, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return rxParams;
        }

        /// <summary>
        /// This function is used to set CMIS mode
        /// </summary>
        /// <param name="status">CMIS mode state value 0, 1, 2, 3, 4</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetCMISMode(int status, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetCMISMode(mlbertmgr, status, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        ///  This function is used to set line mode
        /// </summary>
        /// <param name="status">Line mode values 0, 1, 2</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetLineMode(int status, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetLineMode(mlbertmgr, status, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }


        /// <summary>
        /// This function is used to get Reset and Low power mode
        /// </summary>
        /// <param name="LPmode">Low power value </param>
        /// <param name="ResetL">Reset value</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean ReadLPModeandResetL(ref bool LPmode, ref bool ResetL, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiReadLPModeandResetL(mlbertmgr, ref LPmode, ref ResetL, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        ///   This function is used to get Reset and Low power mode and mod
        /// </summary>
        /// <param name="LPmode">low power mode</param>
        /// <param name="ResetL">Reset</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        /// <param name="ModeSel">Mode select value</param>
        /// <returns>True -success, false - failed</returns>
        public Boolean ReadLPModeandResetandModSelLQDD(ref bool LPmode, ref bool ResetL, ref bool ModeSel, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiReadLPModeandResetandModSelLQDD(mlbertmgr, ref LPmode, ref ResetL, ref ModeSel, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is to get insertion counter
        /// </summary>
        /// <param name="counter">count value</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean GetInsertionCounter(ref Int32 counter, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiGetInsertionCounter(mlbertmgr, ref counter, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is to get CDR lock information
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="lockstatus">lock status</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean GetCDRLock(int channel, ref bool lockstatus, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiGetCDRLock(mlbertmgr, channel, ref lockstatus, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is to perfomr VGA gain
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="gain">gain value</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean GetVGAgain(int channel, ref Int32 gain, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiGetVGAgain(mlbertmgr, channel, ref gain, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }


        /// <summary>
        /// This function is to get VGA gain        
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="isenabled">integer value represents whether the gain is enabled or not</param>
        /// <param name="gain">gain value</param>
        /// <param name="isSet">integer value represents wether it is doing it for ALB or VGA. 0-ALB, 1-VGA</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean SetVGAgain(int channel, int isenabled, int gain, int isSet, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetVGAgain(mlbertmgr, channel, isenabled, gain, isSet, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is to perfomr taps tunning
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="tunedTaps">original taps</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean TapsTuning(int channel, ref int[] tunedTaps, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                // The array is passed by reference to its contents. The driver writes the tuned
                // taps into the caller's existing array.
                retStatus = apiTapsTuning(mlbertmgr, channel, tunedTaps, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to set ALB powerspot
        /// </summary>
        /// <param name="index">index value</param>
        /// <param name="value">value</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public bool SetALBPowerSpot(int index, int value, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetALBPowerSpot(mlbertmgr, index, value, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to read ALB powerspot
        /// </summary>
        /// <param name="index">index value</param>
        /// <param name="value">value</param>
        /// <param name="ApplyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public Boolean ReadALBPowerSpot(int index, ref Int32 value, bool ApplyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiReadALBPowerSpot(mlbertmgr, index, ref value, ApplyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return retStatus == BERTMGR_STATUS.BERTMGR_SUCCESS;
        }

        /// <summary>
        /// This function is used to load SJ calibration value
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="Data">Array of Values </param>
        /// <param name="isPM"><is phase modulation true or false/param>
        /// <param name="forceUpdate">>is update force</param>
        public double[] LoadSJCalibrationValues(ushort channel, double[] Data, Boolean isPM, Boolean forceUpdate)
        {
            BERTMGR_STATUS retStatus;
            int length = 0;
            lock (syncLock)
            {
                retStatus = apiLoadSJCalibrationValues(mlbertmgr, channel, Data, ref length, isPM, forceUpdate);
            }

            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
            // The caller's array is trimmed to the reported length. The caller must supply a
            // buffer large enough for the driver's output.
            Array.Resize(ref Data, length);
            return Data;
        }

        /// <summary>
        /// This function is used to load frequency of calibration
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="Data">Array of frequencies</param>
        /// <param name="forceUpdate">>is update force</param>
        public UInt16[] LoadFrequenciesofCalibration(ushort channel, UInt16[] Data, Boolean forceUpdate)
        {
            BERTMGR_STATUS retStatus;
            int length = 0;
            lock (syncLock)
            {
                retStatus = apiLoadFrequenciesofCalibration(mlbertmgr, channel, Data, ref length, forceUpdate);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
            Array.Resize(ref Data, length);
            return Data;
        }



        /// <summary>
        /// This function is used to set phase modulation
        /// </summary>
        /// <param name="enable">true or false</param>
        /// <param name="SJenabled">composite jitter - 0(DCD), 1(DCD+DDJ)</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void SetPhaseModulation(bool enable, UInt16 SJenabled, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPhaseModulation(mlbertmgr, enable, SJenabled, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("enable phase modulation");
            }
        }


        /// <summary>
        /// This function is used to set PM amplitude in UI
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="DDSFreq">DDS frequency</param>
        /// <param name="UI">UI</param>
        /// <param name="applyConfig"> True or False whether to enable TX and RX DSP path or not</param>
        public void SetPMAmplitudeUI(UInt16 channel, double DDSFreq, double UI, bool applyConfig)
        {
            BERTMGR_STATUS retStatus;
            lock (syncLock)
            {
                retStatus = apiSetPMAmplitudeUI(mlbertmgr, channel, DDSFreq, UI, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException("apply frequency modulation amplitude");
            }
        }


        /// <summary>
        /// This function is used to load noise calibration value
        /// </summary>
        /// <param name="channel">channel index</param>
        /// <param name="Data">array of calibrated values</param>
        /// <param name="forceUpdate">>is update force</param>
        public double[] LoadNoiseCalibrationValues(ushort channel, double[] Data, Boolean forceUpdate)
        {
            BERTMGR_STATUS retStatus;
            int length = 0;
            lock (syncLock)
            {
                retStatus = apiLoadNoiseCalibrationValues(mlbertmgr, channel, Data, ref length, forceUpdate);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ErrorInsertionException();
            }
            Array.Resize(ref Data, length);
            return Data;
        }


        /// <summary>
        /// This function is used to reset config to default
        /// </summary>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void ResetConfigToDefault(bool applyConfig)
        {
            bool retStatus = false;
            lock (syncLock)
            {
                retStatus = apiResetConfigToDefault(mlbertmgr, applyConfig);
            }
            if (!retStatus)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to read EPPS
        /// </summary>
        /// <param name="EppsActivity">EPPS activity</param>
        /// <param name="EppsFrequency">EPPS frequncy</param>
        /// <param name="EppsDutyCycle">EPPS duty cycle</param>
        /// <param name="EppsModulationPeriod">EPPS modulation period</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void ReadEPPS(ref int EppsActivity, ref int EppsFrequency, ref int EppsDutyCycle, ref int EppsModulationPeriod, bool applyConfig)
        {
            bool retStatus = false;
            lock (syncLock)
            {
                retStatus = apiReadEPPS(mlbertmgr, ref EppsActivity, ref EppsFrequency, ref EppsDutyCycle, ref EppsModulationPeriod, applyConfig);
            }
            if (!retStatus)
            {
                throw new ConfigurationException();
            }
        }


        /// <summary>
        /// This function is used to enable EPPS Monitor
        /// </summary>
        /// <param name="status">indicator whether to enable or disable cna loopback</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void EnableEPPSMonitor(int status, bool applyConfig)
        {
            bool retStatus = false;
            lock (syncLock)
            {
                retStatus = apiEnableEPPSMonitor(mlbertmgr, status, applyConfig);
            }
            if (!retStatus)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to enable CNA Loopback
        /// </summary>
        /// <param name="EppsActivity">EPPS activity</param>
        /// <param name="status">indicator whether to enable or disable cna loopback</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void EnableCNAloopback(int EppsActivity, int status, bool applyConfig)
        {
            bool retStatus = false;

            lock (syncLock)
            {
                retStatus = apiEnableCNAloopback(mlbertmgr, status, applyConfig);
            }
            if (!retStatus)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to perform current read
        /// </summary>
        /// <param name="value">measured current returned as output</param>
        /// <param name="applyConfig">True or False whether to enable TX and RX DSP path or not</param>
        public void ReadCurrent(ref int value, bool applyConfig)
        {
            bool retStatus = false;
            lock (syncLock)
            {
                retStatus = apiReadCurrent(mlbertmgr, ref value, applyConfig);
            }
            if (!retStatus)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to set the daughtercard type
        /// </summary>
        /// <param name="type">Type of daughtercard</param>
        /// <param name="applyConfig">Setting the config param to be set</param>
        public void SetDaughterCardType(DAUGHTERCARD type, bool applyConfig = false)
        {
            bool retStatus = false;
            lock (syncLock)
            {
                retStatus = apiSetDaughterCardType(mlbertmgr, type, applyConfig);
            }
            if (!retStatus)
            {
                throw new ConfigurationException();
            }
        }

        /// <summary>
        /// This function is used to set the autotraining
        /// </summary>
        /// <param name="channel">channel index whose gain should be read</param>
        /// <param name="status">If true DSP path will be enabled otherwise disabled</param>
        /// <param name="applyConfig">New invoke of apply config</param>
        public int[] SetLinkTraining(int channel, bool status, bool applyConfig = false)
        {
            BERTMGR_STATUS retStatus;
            // The link training result is 6 taps written by the driver into this buffer.
            int[] taps = new int[6];
            lock (syncLock)
            {
                retStatus = apiSetLinkTraining(mlbertmgr, channel, taps, status, applyConfig);
            }
            if (retStatus != BERTMGR_STATUS.BERTMGR_SUCCESS)
            {
                throw new ConfigurationException();
            }
            return taps;
        }
    }
}
