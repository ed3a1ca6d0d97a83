/*
 * Exercises a connected BertAcquisitionManager obtained from Connected(), which is imported
 * statically from BertAcquisitionManagerTests. Most tests call a setter and then check that the
 * change shows up. That check is made by reading the value back, by calling a matching getter, or
 * by looking at the snapshot returned from GetActiveConfiguration or GetActiveTransceiverConfig.
 * The histogram test depends on order: RX must be enabled on a channel before capture, and capture
 * must come before reads.
 */
using System.Linq;
using IXROREL.BERT2;
using Xunit;
using static Client.Tests.BertAcquisitionManagerTests;

namespace Client.Tests
{
    /// <summary>Calibration, histogram, FW options, noise, transceiver, jitter and licence through BertAcquisitionManager, against the board driver's stand-in.</summary>
    public class BertBoardServicesTests
    {
        [Fact]
        public void CalibrationStorageLoadsWhatWasSaved()
        {
            var bert = Connected();
            // Storage is keyed by both indexes, so the load for (3,1) below stays empty after
            // saving to (2,1).
            Assert.Empty(bert.LoadCalibrationValues(2, 1, false));
            bert.SaveCalibrationValues(2, 1, new[] { 1.5, 2.0, -3.25 }, false);
            Assert.Equal(new[] { 1.5, 2.0, -3.25 }, bert.LoadCalibrationValues(2, 1, false));
            Assert.Empty(bert.LoadCalibrationValues(3, 1, false));
            // A seven-value save for index 0 is expected to throw ErrorInsertionException rather
            // than return.
            Assert.Throws<ErrorInsertionException>(() => bert.SaveCalibrationValues(2, 0, new double[7], false));

            bert.SaveOptimalSettings(0, 4, new[] { 7, 8, 9 }, false);
            Assert.Equal(new[] { 7, 8, 9 }, bert.LoadOptimalSettings(0, 4, false));

            // With nothing saved, these loaders return empty even when given a 64-element buffer.
            Assert.Empty(bert.LoadSJCalibrationValues(0, new double[64], true, false));
            Assert.Empty(bert.LoadNoiseCalibrationValues(0, new double[64], false));
            Assert.Empty(bert.LoadFrequenciesofCalibration(0, new ushort[64], false));
        }

        /// <summary>
        /// Counts local maxima above 500 in bins 1 to 254, which keeps i-1 and i+1 inside a 256-bin
        /// array. A plateau counts once, at its right end: for 600,600,100 only the second 600
        /// passes both the &gt;= and the &gt; test.
        /// </summary>
        static int Peaks(uint[] bins) =>
            Enumerable.Range(1, 254).Count(i => bins[i] > 500 && bins[i] >= bins[i - 1] && bins[i] > bins[i + 1]);

        [Fact]
        public void HistogramShowsTheLevelsOfTheEye()
        {
            var bert = Connected();
            bert.RXEnable(0, true);
            bert.RXEnable(2, true);
            // Only channels 0 and 2 have RX enabled, so the requested mask 0b111 comes back as
            // 0b101.
            Assert.Equal(0b101, bert.CaptureHistogramData(0b111));

            HistogramData pam = bert.ReadHistogramData(0);
            Assert.Equal(256, pam.values.Length);
            // A PAM4 eye has four amplitude levels, giving four peaks.
            Assert.Equal(4, Peaks(pam.values));
            // Channel 1 was not captured, so reading it on its own throws.
            Assert.Throws<BertAcquisitionManagerException>(() => bert.ReadHistogramData(1));

            bert.setEyeMode(SIGMODULATION.NRZ, false);
            // This array is indexed by channel number, and the uncaptured channel 1 comes back as
            // all zeros instead of throwing.
            HistogramData[] all = bert.GetHistogramData(0b101);
            // An NRZ eye has two levels, so two peaks.
            Assert.Equal(2, Peaks(all[0].values));
            Assert.Equal(2, Peaks(all[2].values));
            Assert.Equal(0U, all[1].values.Max());
        }

        [Fact]
        public void FirmwareOptionsAreDecoded()
        {
            var bert = Connected();
            FWOptionsDetails o = bert.ReadFWoption(false);
            Assert.Equal(20, o.SupportedTXPatterns.Count);
            Assert.DoesNotContain(PATTERN.AUTODETECT, o.SupportedTXPatterns);
            Assert.Equal(PATTERN.OIFCEI, o.SupportedTXPatterns.Last());
            Assert.Equal(PATTERN.PRBS58, o.SupportedRXPatterns.Last());
            // These are compared as arrays, so the decoded order matters as well as the contents.
            Assert.Equal(new[] { ERRORPATTERN.BIT0, ERRORPATTERN.BIT1, ERRORPATTERN.BIT01, ERRORPATTERN.MSBS, ERRORPATTERN.LSBS, ERRORPATTERN.ALL, ERRORPATTERN.WALK, ERRORPATTERN.WALK3 },
                o.SupportedNRZErrorInsertions.ToArray());
            Assert.Equal(12, o.DSPmodes.Count);
            Assert.Contains(DSPMODE.POR_DSP_MODE_DFE1_RC_MPICAN_DFE2, o.DSPmodes);
            Assert.DoesNotContain(DSPMODE.POR_DSP_MODE_SLC1_BWE_SLC2, o.DSPmodes);
            Assert.True(o.EyeMode[0] && o.EyeMode[1] && o.GrayCoding);
            Assert.Equal(FECtypeFLAGS.SIMLTANEOUS, o.FECType);
            Assert.Equal(FEClinkFLAGS.USERCONFIG, o.FECLink);
            // BER channels are expected to be exactly 0 through 15, in order.
            Assert.Equal(Enumerable.Range(0, 16), o.BERChannels);
            Assert.Contains(FECMODE.FEC_25G_KR4, o.SupportedLowNRZFECModes);
            Assert.Equal(new[] { 64.0, 66, 165, 170 }, o.SupportedRefClkLowRateDividers);
        }

        [Fact]
        public void NoiseInjectionIsKeptInTheConfiguration()
        {
            var bert = Connected();
            Assert.True(bert.SetNoiseLinerate(new[] { 25.0 }));
            Assert.True(bert.SetNoiseStatus(true, false));
            Assert.True(bert.EnableNoise(5, true, false));
            Assert.True(bert.SetNoiseLevel(5, 120, false));
            Assert.True(bert.SetNoiseTxPattern(5, Pattern(PATTERN.PRBS9_5), false));
            // The setter returns the value actually applied; 0.2501 is applied as 0.25, and that
            // is also what the configuration stores.
            Assert.Equal(0.25, bert.SetNoiseBurstRate(5, 0.2501, false));
            NoiseSettings n = bert.GetActiveConfiguration().NoiseSettings;
            Assert.Equal(25.0, n.NoiseLinerate);
            Assert.True(n.NoiseStatus && n.NoiseChannelEnabled[5] && !n.NoiseChannelEnabled[4]);
            Assert.Equal((120, PATTERN.PRBS9_5, 0.25), (n.NoiseLevel[5], n.txPatternNoise[5], n.burstRate[5]));
        }

        [Fact]
        public void TransceiverEepromLanesAndPins()
        {
            var bert = Connected();
            Trans_Info info = bert.ReadTransceiverInfo(0);
            Assert.Equal(IDENTIFIER.IDENTIFIER_QSFP_DD, info.identifier);
            Assert.Equal("STANDIN OPTICS", info.vendorName);
            Assert.Equal("QDD-400G-DR4", info.partNumber);
            // The OUI is read as a six-digit hex string.
            Assert.Equal("009065", info.OUI);
            Assert.Equal((1308, 12, 2000), (info.wavelength, info.wavelengthTol, info.singleModeFiber));
            Assert.Equal(CONNECTOR_TYPE.CONNECTOR_TYPE_MPO_1x12, info.connectorType);
            Assert.True(info.cooling && info.wavelengthControl && !info.tunable);
            TransBasicInfo basic = bert.ReadTransceiverBasicInfo(1);
            // Reading port 1 gives a serial number ending in "1".
            Assert.EndsWith("1", basic.SN);
            Assert.Equal(0x50, basic.MSArev);
            Assert.True(basic.AUX1_isTEC && !basic.AUX3_isVCC);

            // One ushort per byte, with the text space-padded to the 16-byte field.
            ushort[] name = "NEW VENDOR      ".Select(ch => (ushort)ch).ToArray();
            Assert.True(bert.TransceiverWrite(0, 0, 129, 16, name, 0));
            // Trailing padding is trimmed when the vendor name is decoded.
            Assert.Equal("NEW VENDOR", bert.ReadTransceiverInfo(0).vendorName);
            // Lower memory and page 0 are concatenated, so index 129 is byte 129 of page 0, which
            // holds the first character written above.
            ushort[] msa = bert.GetMSAValues(new[] { PAGE.PAGE_LOWERMEMORY, PAGE.PAGE_0 }, 2);
            // 0x18 is the SFF-8024 identifier for QSFP-DD.
            Assert.Equal(0x18, msa[0]);
            Assert.Equal('N', msa[128 + 1]);
            // Starting at 250, sixteen bytes would run past byte 255, so the read reports failure.
            Assert.False(bert.TransceiverRead(0, 0, 250, 16, new ushort[16], 0));

            Assert.True(bert.SetTX_OutputDisable(2, true));
            Assert.True(bert.SetTX_InputEqualization(2, 4));
            Assert.True(bert.SetRX_PolarityFlip(3, true));
            Assert.True(bert.SetRX_Amplitude(3, RX_AMPLITUDE.RX_AMPLITUDE_400_800));
            Assert.True(bert.SetCMISMode(2, false));
            Assert.True(bert.SetLineMode(1, false));
            TransceiverConfigurationSettings t = bert.GetActiveTransceiverConfig();
            Assert.True(t.TX_OutputDisable[2] && !t.TX_OutputDisable[3] && t.RX_PolarityFlip[3]);
            Assert.Equal((4, RX_AMPLITUDE.RX_AMPLITUDE_400_800, 2, 1), (t.TX_InputEqualization[2], t.RX_AMPLITUDE[3], t.CMISMode, t.LineMode));

            bert.SetControlPin(0, HWSIGNAL_CNTRL.HWSIGNAL_CNTRL_QDD_RESET_L, true);
            bert.SetControlPin(0, HWSIGNAL_CNTRL.HWSIGNAL_CNTRL_QDD_MODSEL_L, true);
            // lp is seeded true to show that the call really overwrites it with false.
            bool lp = true, reset = false, modSel = false;
            Assert.True(bert.ReadLPModeandResetandModSelLQDD(ref lp, ref reset, ref modSel, false));
            Assert.Equal((false, true, true), (lp, reset, modSel));
            bert.SetControlPin(0, HWSIGNAL_CNTRL.HWSIGNAL_CNTRL_QSFP_LPMODE, true);
            // Reset reads false here even though the QSFP-DD reset pin was set above, so this call
            // reads a different reset signal.
            Assert.True(bert.ReadLPModeandResetL(ref lp, ref reset, false));
            Assert.Equal((true, false), (lp, reset));

            Assert.True(bert.SetExternalAdapterMode(true));
            Assert.True(bert.GetBoardInformation().isAdapterMode);
            int spot = 0;
            Assert.True(bert.SetALBPowerSpot(3, 42, false));
            // spot is passed by ref and filled from the value set just above.
            Assert.True(bert.ReadALBPowerSpot(3, ref spot, false));
            Assert.Equal(42, spot);
        }

        [Fact]
        public void JitterModulationIsKeptInTheConfiguration()
        {
            var bert = Connected();
            bert.SetPhaseModulation(true, 1, false);
            bert.SetPhaseModulationFrequency(1_000_000UL, false);
            bert.SetPhaseModulationRJ(true, false);
            bert.SetPhaseModulationRJAmplitude(12, false);
            bert.SetPhaseModulationShift(3, false);
            bert.SetFrequencyModulation(true, 1, false);
            bert.SetFrequencyModulationAmplitude(44, false);
            bert.SetFrequencyModulationFrequency(2_000UL, false);
            // The line rate must be set before the UI amplitude call, because the picosecond value
            // is derived from it.
            bert.setLineRate(new[] { 25.0 });
            // This frequency replaces the 1 MHz set earlier, which is why 500000 is the frequency
            // asserted below.
            bert.SetPMAmplitudeUI(0, 500_000, 0.5, false);
            ConfigurationSettings c = bert.GetActiveConfiguration();
            Assert.True(c.PMEnabled && c.PMRJEnabled && c.FMEnabled);
            Assert.Equal((12, 3, 44, 2_000UL), (c.PMRJAmplitude, c.PMShifter, c.FMAmplitude, c.FMFrequency));
            // Half a unit interval at 25 GBd is 20 ps.
            Assert.Equal((500, 20, 500_000UL), (c.PMAmplitude, c.PMamplitude_ps, c.PMFrequency));
        }

        [Fact]
        public void LicenceIsAlwaysRefused()
        {
            var bert = Connected();
            // Each byte of the returned state must be INVALIDKEY, whatever key is given.
            Assert.All(bert.UpdateLicenseKey("ANY-KEY-0000"), s => Assert.Equal((byte)LICENSESTATE.INVALIDKEY, s));
            Assert.False(bert.ApplyLicense(new byte[16], bert.GetBoardInformation().GetMAC()));
        }
    }
}
