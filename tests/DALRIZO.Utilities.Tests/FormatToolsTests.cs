/*
 * Exercises FormatTools.Sprintf, which formats arguments with C printf-style conversion specs. The
 * F helper fixes the invariant culture so separators are predictable. The cases cover flags,
 * width, precision, each conversion letter, culture, and the inputs that raise FormatException.
 */
using System;
using System.Globalization;
using DALRIZO.Utilities;
using Xunit;

namespace DALRIZO.Utilities.Tests
{
    public class FormatToolsTests
    {
        private static string F(string format, params object[] args)
        {
            return FormatTools.Sprintf(format, CultureInfo.InvariantCulture, args);
        }

        [Fact]
        public void SprintfFormatsAValueTheWayTheConfigurationAsks()
        {
            // 12.34567 with %.3f rounds to 12.346, and %% gives a literal percent sign.
            Assert.Equal("T=12.346 C, n=7, 50%", F("T=%.3f C, n=%d, %d%%", 12.34567, 7, 50));
        }

        [Theory]
        [InlineData("%5d", 42, "   42")]
        [InlineData("%-5d|", 42, "42   |")]
        [InlineData("%05d", -42, "-0042")]
        [InlineData("%+d", 5, "+5")]
        [InlineData("% d", 5, " 5")]
        [InlineData("%.3d", 7, "007")]
        [InlineData("%08.3d", 7, "     007")]
        [InlineData("%.0d", 0, "")]
        [InlineData("%ld", 12, "12")]
        [InlineData("%u", -1, "4294967295")]
        [InlineData("%X", 255, "FF")]
        [InlineData("%#x", 255, "0xff")]
        [InlineData("%o", 8, "10")]
        [InlineData("%#o", 8, "010")]
        [InlineData("%d", 3.99, "3")]
        public void IntegerConversionsFollowFlagsWidthAndPrecision(string format, object value, string expected)
        {
            Assert.Equal(expected, F(format, value));
        }

        [Theory]
        [InlineData("%f", 3.14159, "3.141590")]
        [InlineData("%08.3f", -1.5, "-001.500")]
        [InlineData("%#.0f", 3.0, "3.")]
        [InlineData("%.2E", 0.000123, "1.23E-04")]
        [InlineData("%g", 0.0001, "0.0001")]
        [InlineData("%g", 1000000.0, "1e+06")]
        [InlineData("%#g", 1.0, "1.00000")]
        [InlineData("%g", 0.0, "0")]
        [InlineData("%6.1f", double.NegativeInfinity, "  -inf")]
        public void FloatingPointConversionsFollowFlagsWidthAndPrecision(string format, double value, string expected)
        {
            Assert.Equal(expected, F(format, value));
        }

        [Theory]
        [InlineData("%s", "abc", "abc")]
        [InlineData("%.2s", "abc", "ab")]
        [InlineData("%c", 'A', "A")]
        [InlineData("%c", 66, "B")]
        public void StringAndCharConversions(string format, object value, string expected)
        {
            Assert.Equal(expected, F(format, value));
        }

        [Fact]
        public void DecimalSeparatorComesFromTheFormatProvider()
        {
            Assert.Equal("1,50", FormatTools.Sprintf("%.2f", new CultureInfo("de-DE"), 1.5));
        }

        [Theory]
        [InlineData("%")]
        [InlineData("%q")]
        [InlineData("%d %d")]
        public void ABadFormatThrowsFormatException(string format)
        {
            Assert.Throws<FormatException>(() => F(format, 1));
        }

        [Theory]
        [InlineData("%d", "abc")]
        [InlineData("%d", double.NaN)]
        [InlineData("%f", 'x')]
        public void AnArgumentThatDoesNotFitThrowsFormatException(string format, object value)
        {
            Assert.Throws<FormatException>(() => F(format, value));
        }
    }
}
