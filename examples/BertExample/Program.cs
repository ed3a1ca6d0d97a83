/*
 * Connects to a board, prints its identity, configures the line rate, the PAM4 eye mode and PRBS31
 * on channels 0 and 1, sets error insertion on channel 1 and applies it all. It then runs the BER
 * capture loop for both channels over three one-second polls and prints each record as a row. The
 * column headers and the cell formats are read from attributes on the MEASUREMENTSCONTROL members
 * listed in Columns.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using IXROREL.BERT2;
using SELRIRA.GUI_Elements.BoardModel;

namespace BertExample
{
    /// <summary>
    /// Connects to a board, sets up two channels, inserts errors on one, runs the BER loop
    /// and prints each record as a results table shows it.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The order here must match the order of the values array built for each record below.
        /// </summary>
        static readonly MEASUREMENTSCONTROL[] Columns =
        {
            MEASUREMENTSCONTROL.Time, MEASUREMENTSCONTROL.ToTalBitCount,
            MEASUREMENTSCONTROL.AccumulatedErrorCount, MEASUREMENTSCONTROL.BER_Realtime
        };

        static string Header(MEASUREMENTSCONTROL m)
        {
            FieldInfo f = typeof(MEASUREMENTSCONTROL).GetField(m.ToString());
            // Each member in Columns needs both UnitAttribute and DescriptionAttribute, since a
            // missing one gives null here. An empty unit gives the description alone; otherwise a
            // description "X" with unit "dB" becomes "X [dB]".
            string unit = f.GetCustomAttribute<UnitAttribute>().Unit;
            string text = f.GetCustomAttribute<DescriptionAttribute>().Description;
            return unit.Length == 0 ? text : $"{text} [{unit}]";
        }

        /// <summary>
        /// The invariant culture keeps the decimal point a dot whatever the machine's culture is.
        /// </summary>
        static string Cell(MEASUREMENTSCONTROL m, double value) =>
            value.ToString(typeof(MEASUREMENTSCONTROL).GetField(m.ToString()).GetCustomAttribute<FormatAttribute>().Format, CultureInfo.InvariantCulture);

        static int Main(string[] args)
        {
            // Without an argument the program connects to the loopback address.
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            var bert = new BertAcquisitionManager();
            try
            {
                bert.Connect(address);
            }
            catch (BertAcquisitionManagerException)
            {
                // A refused connection comes back as an exception, not a false return, and the
                // program exits with code 1.
                Console.Error.WriteLine($"Could not connect to the board at '{address}'.");
                return 1;
            }

            BoardInfo info = bert.GetBoardInformation();
            Console.WriteLine($"Board {info.deviceID} at {BoardInfo.getIPString(info.ipAddress)}, MAC {info.GetMAC()}, serial {info.GetSerialNumber()}");
            Console.WriteLine($"Hardware {BoardInfo.getRevisionString(info.hardwareRev)}, firmware {BoardInfo.getFWRevisionString(info.firmwareRev)}");

            bert.setLineRate(new[] { 26.5625 });
            bert.setEyeMode(SIGMODULATION.PAM4, false);
            foreach (int channel in new[] { 0, 1 })
            {
                bert.setTXPattern(channel, new PatternConfig { pattern = PATTERN.PRBS31 });
                bert.setRXPattern(channel, new PatternConfig { pattern = PATTERN.PRBS31 });
                bert.TXEnable(channel, true);
                bert.RXEnable(channel, true);
            }
            bert.SetErrorPattern(1, new ErrorStruct { pattern = ERRORPATTERN.ALL }, false);
            // SetErrorRate returns the rate it actually applied, and that value is what gets
            // printed, as "1.0e-006" for 1e-6.
            double rate = bert.SetErrorRate(1, 1e-6, false);
            // The error pattern and rate above are set with a false last argument, and
            // applyConfiguration comes after all of the settings.
            bert.applyConfiguration();
            Console.WriteLine($"Inserting errors on channel 1 at {rate:0.0e+000}");

            Console.WriteLine(string.Join(" | ", new[] { "Channel" }.Concat(Columns.Select(Header))));
            // One bit per channel: 0b11 selects channels 0 and 1, just as 1 << 2 selects channel 2
            // in the tests.
            bert.StartBERCaptureLoop(0b11);
            for (int poll = 0; poll < 3; poll++)
            {
                Thread.Sleep(1000);
                foreach (MeasurementsData record in bert.GetAvailableBERData())
                {
                    BERData b = record.berData;
                    double[] values = { b.Time, b.ToTalBitCount, b.AccumulatedErrorCount, b.BER_Realtime };
                    // The channel number goes first, followed by each column value formatted by
                    // its member's FormatAttribute.
                    Console.WriteLine(string.Join(" | ", new[] { b.channel.ToString() }.Concat(Columns.Select((c, i) => Cell(c, values[i])))));
                }
            }
            // Teardown stops the loop, then error insertion on channel 1, then the connection.
            bert.StopBER();
            bert.StopErrorInsertion(1, false);
            bert.Disconnect();
            return 0;
        }
    }
}
