/*
 * Reads the attributes on MEASUREMENTSCONTROL fields through reflection, in the same way a results
 * table renders cells and orders its columns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SELRIRA.GUI_Elements.BoardModel;
using Xunit;

namespace Client.Tests
{
    /// <summary>Each measurement's description, display order, format and unit, as a results table reads them.</summary>
    public class MeasurementMetadataTests
    {
        /// <summary>
        /// Looks up the enum field by its name, which is where the attributes are attached.
        /// </summary>
        internal static FieldInfo Field(MEASUREMENTSCONTROL m) => typeof(MEASUREMENTSCONTROL).GetField(m.ToString());

        /// <summary>
        /// Formats with the field's format string in invariant culture, then appends the unit after
        /// a space unless the unit is empty. For example, Time 12.3456 becomes "12.35 s".
        /// </summary>
        internal static string Cell(MEASUREMENTSCONTROL m, double value)
        {
            var f = Field(m);
            string text = value.ToString(f.GetCustomAttribute<FormatAttribute>().Format, CultureInfo.InvariantCulture);
            string unit = f.GetCustomAttribute<UnitAttribute>().Unit;
            return unit.Length == 0 ? text : text + " " + unit;
        }

        [Fact]
        public void ResultsTableShowsEachMeasurementWithItsMetadata()
        {
            Assert.Equal("Time", Field(MEASUREMENTSCONTROL.Time).GetCustomAttribute<DescriptionAttribute>().Description);
            Assert.Equal("12.35 s", Cell(MEASUREMENTSCONTROL.Time, 12.3456));
            // This field has no unit, so nothing follows the number; the format gives a
            // three-digit exponent, e-005.
            Assert.Equal("1.2e-005", Cell(MEASUREMENTSCONTROL.BER_Realtime, 0.000012345));
            Assert.Equal("1234.57 mV", Cell(MEASUREMENTSCONTROL.JTOLAmplitude, 1234.5678));
            Assert.Equal("7.3 %", Cell(MEASUREMENTSCONTROL.SERCUMULATIVEERROR, 7.25));

            // A results table orders its columns by Display order, not by value or declaration.
            var columns = typeof(MEASUREMENTSCONTROL).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.GetCustomAttribute<DisplayAttribute>() != null)
                .OrderBy(f => f.GetCustomAttribute<DisplayAttribute>().Order)
                .Select(f => f.GetCustomAttribute<DescriptionAttribute>().Description)
                .Take(4).ToArray();
            Assert.Equal(new[] { "Time", "Total Bit Count", "Total RealTime BER", "Instant BER" }, columns);

            // Implicit members count on from SERINSTANT; ITOL has no Display order.
            Assert.Equal(177, (int)MEASUREMENTSCONTROL.ITOL);
            Assert.Null(Field(MEASUREMENTSCONTROL.ITOL).GetCustomAttribute<DisplayAttribute>());
        }
    }
}
