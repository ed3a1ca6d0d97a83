/*
 * Exercises BertAcquisitionManager across connection, board information, configuration read back
 * through GetActiveConfiguration, per-channel and all-channel settings, amplitude and taps,
 * monitors, the BER capture loop and error insertion. Each test builds its own connected manager.
 * WaitsForTheLock checks that a given call serialises on the manager's syncLock, and RunBer uses
 * it around starting the loop. The BER tests depend on call order: configure and enable channels,
 * start the loop, sleep, read the records, stop.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using IXROREL.BERT2;
using Xunit;

namespace Client.Tests
{
    /// <summary>Connection, configuration, channels, amplitude, monitors, BER and error insertion through BertAcquisitionManager, against the board driver's stand-in.</summary>
    public class BertAcquisitionManagerTests
    {
        /// <summary>
        /// Connect has to return true here; for a refused address it throws instead, as
        /// RefusedConnectThrows expects.
        /// </summary>
        internal static BertAcquisitionManager Connected()
        {
            var bert = new BertAcquisitionManager();
            Assert.True(bert.Connect("127.0.0.1"));
            return bert;
        }

        internal static PatternConfig Pattern(PATTERN p) => new PatternConfig { pattern = p };

        // A native call waits while another thread holds the manager's lock.
        internal static void WaitsForTheLock(BertAcquisitionManager bert, Action call)
        {
            Task task;
            // While this thread holds syncLock, the call starts on a pool thread and must still be
            // waiting after 100 ms; a call that never takes the lock finishes early and fails the
            // assertion. After release, task.Wait lets the call finish and rethrows anything it
            // threw, wrapped in an AggregateException.
            lock (bert.syncLock)
            {
                task = Task.Run(call);
                Assert.False(task.Wait(100));
            }
            task.Wait();
        }

        [Fact]
        public void ConnectReadsBoardInformationAndDisconnects()
        {
            var bert = Connected();
            // Initialisation is expected to succeed even with empty bathtub and eye paths.
            Assert.True(bert.InitializeInstance(new InstanceParams { SaveConfig = "cfg", SaveBathtub = "", SaveEye = "" }));
            BoardInfo info = bert.GetBoardInformation();
            Assert.Equal(bert.ReadBoardID(), info.deviceID);
            // The native record ends with adapterType: no event field follows it.
            Assert.Equal(48, Marshal.SizeOf(typeof(BoardInfo)));
            WaitsForTheLock(bert, () => bert.GetBoardInformation());
            Assert.Equal("127.0.0.1", BoardInfo.getIPString(info.ipAddress));
            Assert.Equal("02::00::5E::00::00::01", info.GetMAC());
            Assert.Equal(20, info.GetSerialNumber().Length);
            Assert.Equal("1.2.0", BoardInfo.getRevisionString(info.hardwareRev));
            Assert.Equal("3.4.1", BoardInfo.getFWRevisionString(info.firmwareRev));

            Assert.True(bert.Disconnect());
            // After Disconnect, board calls are expected to throw rather than return stale data.
            Assert.Throws<BertAcquisitionManagerException>(() => bert.GetBoardInformation());
            // The created instance is passed straight to the destroy call; nothing is checked
            // beyond neither call throwing.
            BertAcquisitionManager.destroySelriRaManagery(BertAcquisitionManager.createSelriRaManager());
        }

        [Fact]
        public void RefusedConnectThrows()
        {
            var bert = new BertAcquisitionManager();
            Assert.Throws<BertAcquisitionManagerException>(() => bert.Connect("not-an-address"));
            Assert.Throws<BertAcquisitionManagerException>(() => bert.Connect("300.1.2.3"));
            // A manager that never connected has no active configuration to return.
            Assert.Throws<ConfigurationException>(() => bert.GetActiveConfiguration());
        }

        [Fact]
        public void ConfigurationIsReadBackAsSet()
        {
            var bert = Connected();
            bert.setLineRate(new[] { 53.125 });
            bert.setEyeMode(SIGMODULATION.NRZ, false);
            bert.setGrayCoding(true, false);
            bert.setClockSource(CLOCKSOURCE.EXTERNAL, false, 156.25);
            bert.SetClockMode(CLOCKMODE.CDR);
            bert.SetDivider(32);
            bert.SetCDRsource(3);
            bert.SetCDRdivider(64);
            bert.setMonitorChannel(2, false);
            bert.SetAFETrim(AFETRIM_OPT.AFETRIM_NEG10DB, false);
            bert.setTapsMode(TAPSMODE._7TAPS, false);
            bert.setDSPMode(1, DSPMODE.POR_DSP_MODE_DFE1, false);
            bert.SetCTLE(1, 7, false);
            Assert.True(bert.SetVGAgain(1, 1, 12, 1, false));
            Assert.True(bert.SetShallowLoopback(true, false));
            bert.setFECMode(FECMODE.FEC_100G_KP4_TO_KP2, FECPATTERN.FEC_Local_Fault, false);
            // ConfigureFECLinks also has to take syncLock, or WaitsForTheLock fails.
            WaitsForTheLock(bert, () => bert.ConfigureFECLinks(0x0F, false, false));
            bert.SetDaughterCardType(DAUGHTERCARD.QDD);
            // Everything above is applied and committed before any of it is read back.
            bert.applyConfiguration();
            bert.commitConfig();

            ConfigurationSettings c = bert.GetActiveConfiguration();
            Assert.Equal(53.125, c.linerate);
            Assert.Equal(SIGMODULATION.NRZ, c.eyemode);
            Assert.True(c.grayMaping && bert.GetGrayCoding());
            Assert.Equal(CLOCKSOURCE.EXTERNAL, c.clockSource);
            Assert.Equal(CLOCKMODE.CDR, c.clockType);
            Assert.Equal((3, 64), (c.CDRSource, c.CDRDivider));
            Assert.Equal(AFETRIM_OPT.AFETRIM_NEG10DB, c.AFE_Trim);
            Assert.Equal(TAPSMODE._7TAPS, c.TapsMode);
            Assert.Equal(DSPMODE.POR_DSP_MODE_DFE1, c.DSPmode[1]);
            Assert.Equal(7, c.CTLE[1]);
            // FEC is expected to be on after setFECMode and ConfigureFECLinks, although no setter
            // for it is called directly.
            Assert.True(c.ShallowLoopback && c.FEC);
            Assert.Equal(FECMODE.FEC_100G_KP4_TO_KP2, c.FECMode);
            Assert.Equal(FECPATTERN.FEC_Local_Fault, c.FECPattern);
            Assert.Equal(0x0F, c.FECLinks);
            int gain = 0;
            Assert.True(bert.GetVGAgain(1, ref gain, false));
            Assert.Equal(12, gain);
            // Clock out is expected to be the line rate times 1000 over the divider of 32: 53.125
            // × 1000 / 32 = 1660.15625, compared to 9 decimal places.
            Assert.Equal(53.125 * 1000 / 32, bert.GetClockOut(), 9);
            Assert.Equal(ADAPTERTYPEVALUES.ADAPTERTYPE_QDD, bert.DetectAdapter());
            Assert.Equal(DAUGHTERCARDVALUES.DAUGHTERTYPE_QDD, bert.DetectDaughterCard());

            c.linerate = 25.78125;
            c.txPattern[4] = PATTERN.SSPRQ;
            // The edited settings are written back as a whole and then read back again.
            bert.SetActiveConfiguration(c);
            ConfigurationSettings replaced = bert.GetActiveConfiguration();
            Assert.Equal(25.78125, replaced.linerate);
            Assert.Equal(PATTERN.SSPRQ, replaced.txPattern[4]);

            bert.ResetConfigToDefault(false);
            // After a reset to defaults, FEC is expected to be off.
            Assert.False(bert.GetActiveConfiguration().FEC);
        }

        [Fact]
        public void ChannelsEnablePatternsAndApplyToAll()
        {
            var bert = Connected();
            Assert.True(bert.TXEnable(3, true));
            Assert.True(bert.RXEnable(3, true));
            Assert.True(bert.GetTxStatus(3) && bert.GetRxStatus(3));
            // Channel 4 was never enabled, so its TX status is expected to be false.
            Assert.False(bert.GetTxStatus(4));
            bert.setTXPattern(3, new PatternConfig { pattern = PATTERN.PRBS13, invert = true });
            bert.setRXPattern(3, Pattern(PATTERN.AUTODETECT));
            var user = new UserDefinedPatternDefinition { Pattern1 = new FixedPatternDefinition { Pattern = 0xF0F0, Repetition = 4 } };
            Assert.True(bert.SetUserDefinedPattern(3, user, false));
            var c = bert.GetActiveConfiguration();
            Assert.Equal(PATTERN.PRBS13, c.txPattern[3]);
            Assert.True(c.txInvert[3]);
            // With AUTODETECT as the receive pattern, the read-back RX pattern is expected to
            // equal the PRBS13 that the same channel transmits.
            Assert.Equal(PATTERN.PRBS13, c.rxPattern[3]);
            Assert.Equal(0xF0F0UL, c.UserDefinedPattern[3].Pattern1.Pattern);
            bert.SetUserDefinedPatternDouble(4, new UserDefinedPatternDoubleDefinition { Pattern1 = new FixedPatternDoubleDefinition { Pattern = new[] { 1UL, 2UL }, Repetition = 3 } });
            bert.setTXPattern(4, Pattern(PATTERN.USERDEFINED));
            Assert.Equal(new[] { 1UL, 2UL }, bert.GetActiveConfiguration().UserDefinedPatternDouble[4].Pattern1.Pattern);

            var tx = bert.ApplyToAllTxChannels(new ConfigurationSettingForAllTX { Pattern = PATTERN.PRBS7, Enable = true, amplitude = 500, errorState = true, errorRate = 3e-4 }, false);
            // The reported rate is exactly 1/3333, about 3.0003e-4, not the 3e-4 requested, so the
            // test expects the applied rate back rather than the requested one.
            Assert.Equal(1.0 / 3333, tx.actualErrorRate, 12);
            bert.ApplyToAllRxChannels(new ConfigurationSettingForAllRX { Pattern = PATTERN.PRBS7, Enable = true, CTLEvalue = 5 }, false);
            c = bert.GetActiveConfiguration();
            // The all-channel settings are expected to reach each of the 16 channels, 0 to 15.
            Assert.All(Enumerable.Range(0, 16), ch => Assert.True(c.txEnable[ch] && c.rxEnable[ch] && c.txPattern[ch] == PATTERN.PRBS7 && c.CTLE[ch] == 5));

            // AUTODETECT is accepted for receive but refused for transmit. Channel 16 is past the
            // last channel, and -1 is refused with a different exception type.
            Assert.Throws<ConfigurationException>(() => bert.setTXPattern(3, Pattern(PATTERN.AUTODETECT)));
            Assert.Throws<ConfigurationException>(() => bert.setRXPattern(16, Pattern(PATTERN.PRBS7)));
            Assert.Throws<BertAcquisitionManagerException>(() => bert.TXEnable(-1, true));
        }

        [Fact]
        public void AmplitudeAndTaps()
        {
            var bert = Connected();
            bert.setAmplitude(0, 800, false);
            Assert.Equal(800, bert.GetActiveConfiguration().amplitude[0]);
            // An amplitude of 5000 is out of range and is refused, not clamped.
            Assert.Throws<ConfigurationException>(() => bert.setAmplitude(0, 5000, false));

            var adv = new AdvancedAmplitude { mainTap = 500, preEmphasis = -50, postEmphasis = -150, scalingLevel = 50, taps = new int[21] };
            Assert.Equal(350, bert.setAdvancedAmplitude(1, adv, false));
            bert.setMainTap(1, 600, false);
            bert.setPreEmphasis(1, -20, false);
            bert.setPostEmphasis(1, -80, false);
            bert.setInnerEyeLevel(1, 33, false);
            bert.setOutterEyeValue(1, 99, false);
            bert.setScalingLevel(1, 100, false);
            var a = bert.GetActiveConfiguration().advancedAmplitude[1];
            Assert.Equal((600, -20, -80, 33, 99, 100), (a.mainTap, a.preEmphasis, a.postEmphasis, a.innerLevel, a.outterLevel, a.scalingLevel));
            // Only the returned amplitudes, 350 and 700, are checked, not how they are derived
            // from the taps.
            Assert.Equal(700, bert.GetActiveConfiguration().amplitude[1]);

            int[] none = bert.GetTXEmulationTaps(0.0), lossy = bert.GetTXEmulationTaps(12.0);
            // With no loss, only the middle tap of the seven is non-zero, at 1000.
            Assert.Equal(new[] { 0, 0, 0, 1000, 0, 0, 0 }, none);
            Assert.True(lossy[2] < 0 && lossy[4] < lossy[2] && lossy[3] < 1000);
            // A missing S-parameter file is reported with its own exception type.
            Assert.Throws<TXEmulationException>(() => bert.GetTXEmulationTaps("/no/such/file.s2p"));

            bert.TXEnable(1, true);
            bert.SetTXOptimization(lossy.Select(t => (short)t).ToArray());
            int[] tuned = new int[7];
            Assert.True(bert.TapsTuning(1, ref tuned, false));
            // Tap tuning is expected to return exactly the taps handed to SetTXOptimization.
            Assert.Equal(lossy, tuned);
            bert.RXEnable(1, true);
            // Link training is expected to combine channel 1's pre-emphasis, main tap and
            // post-emphasis set above with the last two optimisation taps.
            Assert.Equal(new[] { 0, -20, 600, -80, lossy[5], lossy[6] }, bert.SetLinkTraining(1, true));
        }

        [Fact]
        public void MonitorsFollowTheChannelState()
        {
            var bert = Connected();
            bert.TXEnable(0, true); bert.RXEnable(0, true);
            bert.RXEnable(1, true);
            bert.EnableMonitor(MONITORFLAGS.MONITOR_LOS, MONITORFLAGS.MONITOR_RXLOCK, MONITORFLAGS.MONITOR_ADAPTER);

            ushort[] los = bert.SingleRead(16, MONITORFLAGS.MONITOR_LOS);
            // Channel 1 has its receiver on but no transmitter, so it alone is expected to show
            // loss of signal: 1 in the array and bit 1 in ReadLOS's mask 0b10.
            Assert.Equal(new ushort[] { 0, 1 }, los.Take(2));
            Assert.Equal(0b10, bert.ReadLOS());
            bool locked = false;
            Assert.True(bert.GetCDRLock(0, ref locked, false));
            Assert.True(locked);

            var read = bert.MultiRead(16, MONITORFLAGS.MONITOR_ADAPTER, MONITORFLAGS.MONITOR_RXLOCK);
            Assert.Equal(16, read[MONITORFLAGS.MONITOR_RXLOCK].Length);
            // Reads per monitor can differ in length: 16 RX lock values but 26 adapter values.
            Assert.Equal(26, read[MONITORFLAGS.MONITOR_ADAPTER].Length);
            Assert.Equal(1, read[MONITORFLAGS.MONITOR_RXLOCK][0]);

            // A monitor that was never enabled, or was switched off, is refused.
            Assert.Throws<MonitorException>(() => bert.SingleRead(16, MONITORFLAGS.MONITOR_CURRENT));
            bert.EnableFlag(MONITORFLAGS.MONITOR_LOS, false);
            // Disabling a flag makes its monitor refuse reads again, just as a monitor that was
            // never enabled does.
            Assert.Throws<MonitorException>(() => bert.SingleRead(16, MONITORFLAGS.MONITOR_LOS));

            int current = 0;
            bert.ReadCurrent(ref current, false);
            // The expected reading is 70.
            Assert.Equal(40 + 600 / 20, current);
            int activity = 0, frequency = 0, duty = 0, period = 0;
            bert.EnableEPPSMonitor(1, false);
            bert.setClockSource(CLOCKSOURCE.EXTERNAL, false, 10);
            bert.ReadEPPS(ref activity, ref frequency, ref duty, ref period, false);
            Assert.Equal((1, 1, 50), (activity, frequency, duty));
        }

        static MeasurementsData[] RunBer(BertAcquisitionManager bert, ushort mask, int ms)
        {
            // Starting the loop must wait for syncLock too; the sleep lets records build up, and
            // they are read before the loop stops.
            WaitsForTheLock(bert, () => bert.StartBERCaptureLoop(mask));
            Thread.Sleep(ms);
            var records = bert.GetAvailableBERData();
            bert.StopBER();
            return records;
        }

        [Fact]
        public void BerLoopCountsBitsAndNoErrorsWhenNoneAreInserted()
        {
            var bert = Connected();
            bert.setLineRate(new[] { 10.0 });
            bert.setEyeMode(SIGMODULATION.NRZ, false);
            foreach (int ch in new[] { 0, 1 }) { bert.TXEnable(ch, true); bert.RXEnable(ch, true); }

            var records = RunBer(bert, 0b11, 200);
            // One record is expected per channel in the mask, in channel order.
            Assert.Equal(new[] { 0, 1 }, records.Select(r => r.berData.channel));
            foreach (var r in records)
            {
                Assert.InRange(r.berData.Time, 0.15, 5);
                // At 10 Gb/s for about 0.2 s, roughly 2e9 bits are counted; the upper bound lets
                // the count exceed the line rate times the reported time by at most 1%.
                Assert.InRange(r.berData.ToTalBitCount, 1.5e9, 10e9 * r.berData.Time * 1.01);
                Assert.Equal(0UL, r.berData.AccumulatedErrorCount);
                Assert.Equal(0.0, r.berData.BER_Realtime);
            }
            // RunBer already stopped the loop, so a second stop with nothing running throws.
            Assert.Throws<BERException>(() => bert.StopBER());
        }

        [Fact]
        public void ErrorInsertionShowsAsBerNearTheSetRate()
        {
            var bert = Connected();
            bert.setLineRate(new[] { 26.5625 });
            bert.setEyeMode(SIGMODULATION.PAM4, false);
            bert.TXEnable(2, true); bert.RXEnable(2, true);
            bert.SetErrorPattern(2, new ErrorStruct { pattern = ERRORPATTERN.ALL, gap = 2, duration = 3 }, false);
            double actual = bert.SetErrorRate(2, 1e-6, false);
            // 1e-6 can be applied exactly here, unlike the 3e-4 request in the all-channel test.
            Assert.Equal(1e-6, actual, 12);

            var r = RunBer(bert, 1 << 2, 200).Single().berData;
            Assert.InRange(r.BER_Realtime, 0.9e-6, 1.1e-6);
            // The accumulated count is also reported in two parts that must add up to it.
            Assert.Equal(r.AccumulatedErrorCount, r.AccumulatedErrorCount_MSB + r.AccumulatedErrorCount_LSB);

            // Errors inserted while the lane is unlocked are not counted once it locks again.
            bert.StartBERCaptureLoop(1 << 2);
            bert.setRXPattern(2, Pattern(PATTERN.PRBS7));
            // The records read during the PRBS7 period are discarded, so only the 200 ms after
            // PRBS31 is restored is checked below.
            Thread.Sleep(400); bert.GetAvailableBERData();
            bert.setRXPattern(2, Pattern(PATTERN.PRBS31));
            Thread.Sleep(200);
            Assert.InRange(bert.GetAvailableBERData().Single().berData.BER_Realtime, 0.9e-6, 1.1e-6);
            bert.StopBER();

            int counter = 0;
            Assert.True(bert.GetInsertionCounter(ref counter, false));
            // The insertion counter must cover at least the errors the first run counted.
            Assert.True(counter >= (int)r.AccumulatedErrorCount);
            bert.StopErrorInsertion(2, false);
            var c = bert.GetActiveConfiguration();
            Assert.False(c.errorState[2]);
            // Stopping insertion clears the error state but keeps the configured error pattern.
            Assert.Equal(ERRORPATTERN.ALL, c.errorModes[2]);

            // Channel 16 is out of range for error insertion too.
            Assert.Throws<ErrorInsertionException>(() => bert.SetErrorRate(16, 1e-6, false));
        }
    }
}
