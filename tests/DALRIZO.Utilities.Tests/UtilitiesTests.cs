/*
 * Exercises the shared helper library by giving each helper fixed inputs and comparing the results
 * with known values. The helpers range from checksums and seawater formulas to validators, text
 * conversion and small collections. Tests that depend on culture switch the thread culture and
 * restore it in a finally block, so later tests see the original setting. Each test builds its own
 * objects, so no test depends on another running first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using DALRIZO.Utilities;
using Xunit;

namespace DALRIZO.Utilities.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void CrcOfTheCheckStringMatchesThePublishedCheckValues()
        {
            var data = Encoding.ASCII.GetBytes("123456789");
            // 123456789 is the usual CRC check string, and the byte and string overloads of Crc16
            // must give the same value.
            Assert.Equal(0xCBF43926u, Crc32.GenerateCrc(data));
            Assert.Equal(0x6F91, Crc16.GenerateCrc(data));
            Assert.Equal(0x6F91, Crc16.GenerateCrc("123456789"));
            Assert.True(Crc16.CheckCrc(data, 0x6F91));
            Assert.False(Crc16.CheckCrc(Encoding.ASCII.GetBytes("123456780"), 0x6F91));
            // Assert.Throws matches the exact type: Crc32 must throw ArgumentNullException on an
            // empty array and Crc16 must throw ArgumentException.
            Assert.Throws<ArgumentNullException>(() => Crc32.GenerateCrc(new byte[0]));
            Assert.Throws<ArgumentException>(() => Crc16.GenerateCrc(new byte[0]));
        }

        [Fact]
        public void UnescoEquationOfStateMatchesThePublishedCheckValues()
        {
            // Pressure is in kPa throughout: 100000 kPa is 1000 bar or 10000 dbar.
            Assert.Equal(999.96675, UnescoEquationOfState.CalculateDensity(0, 5, 0), 4);
            Assert.Equal(1027.67547, UnescoEquationOfState.CalculateDensity(0, 5, 35), 4);
            // At 1000 bar the pressure terms count: a wrong coefficient shows in the fifth decimal.
            Assert.Equal(1044.12802, UnescoEquationOfState.CalculateDensity(100000, 5, 0), 2e-5);
            Assert.Equal(1069.48914, UnescoEquationOfState.CalculateDensity(100000, 5, 35), 2e-5);
            // Going from 5 to 25 degrees at the same pressure and salinity lowers the density by
            // about 6.95, from 1069.49 to 1062.54.
            Assert.Equal(1062.53817, UnescoEquationOfState.CalculateDensity(100000, 25, 35), 2e-5);
            Assert.Equal(1402.388, UnescoEquationOfState.CalculateSpeedOfSound(0, 0, 0), 3);
            // The code keeps the original 1977 coefficients, 0.02 m/s off the later check value.
            Assert.InRange(UnescoEquationOfState.CalculateSpeedOfSound(100000, 40, 40), 1731.95, 1732.05);
            // Depth takes pressure and latitude: 10000 dbar at latitude 30 gives about 9712.65 m.
            Assert.Equal(9712.653, UnescoEquationOfState.CalculateDepth(100000, 30), 2);
            // The third argument is conductivity: 42.914 at 15 degrees and zero pressure gives
            // salinity 35, and scaling it by 1.888091 at 40 degrees and high pressure gives 40.
            Assert.Equal(35.0, UnescoEquationOfState.CalculateSalinity(0, 15, 42.914), 3);
            Assert.Equal(40.0, UnescoEquationOfState.CalculateSalinity(100000, 40, 1.888091 * 42.914), 3);
        }

        [Fact]
        public void Int32ValidatorPassesValuesInRangeAndFailsTheRest()
        {
            string shown = null;
            // The lambda records any message the validator reports, so the test can check when a
            // message is produced.
            var validator = new Int32Validator(false, 1, 10, m => shown = m);
            Assert.True(validator.Test(5, "Count").Passed);
            // Text that parses as an integer is accepted as well as an int.
            Assert.True(validator.Test("7", "Count").Passed);
            // Passing values produce no message.
            Assert.Null(shown);

            var result = validator.Test(11, "Count");
            Assert.False(result.Passed);
            // ErrorList holds the bare reason, while the callback message adds the property name
            // in quotes and a dash before the reason.
            Assert.Equal(new[] { "The maximum value is 10." }, result.ErrorList);
            Assert.Contains("'Count'", shown);
            Assert.Contains(" - The maximum value is 10.", shown);

            Assert.False(validator.Test(null, "Count").Passed);
            Assert.False(validator.Test("x", "Count").Passed);
            // A long is not tested as a number but throws InvalidOperationException, so callers
            // must pass an int or a string.
            Assert.Throws<InvalidOperationException>(() => validator.Test(5L, "Count"));
        }

        [Fact]
        public void StringValidatorChecksLengthAsciiIllegalCharactersOrARegex()
        {
            string shown = null;
            // The limits are lengths 2 to 5, ASCII only, and '#' listed as illegal; '<' is
            // rejected below although it is not in this list.
            IDataValidator validator = new StringValidator(false, 2, 5, true, true, new[] { '#' }, m => shown = m);
            Assert.True(validator.Test("abc", "Name").Passed);
            Assert.Null(shown);

            Assert.Equal(new[] { "The minimum length is 2 character(s)." }, validator.Test("a", "Name").ErrorList);
            Assert.Equal(new[] { "Only ASCII (English) characters are allowed." }, validator.Test("äb", "Name").ErrorList);
            // Each bad character gives one message, and '#' is expected before '<' although '<'
            // comes first in the input.
            Assert.Equal(new[] { "The character '#' is not allowed.", "The character '<' is not allowed." }, validator.Test("a<#", "Name").ErrorList);
            // Null fails with its own message and does not throw.
            Assert.Equal(new[] { "The string cannot be null" }, validator.Test(null, "Name").ErrorList);
            Assert.Contains("'Name'", shown);
            // Input that is not a string throws, as in the integer validator.
            Assert.Throws<InvalidOperationException>(() => validator.Test(5, "Name"));

            // Regex mode reports the error info.
            validator = new StringValidator(false, "^[0-9]+$", System.Text.RegularExpressions.RegexOptions.None, "Digits only");
            Assert.True(validator.Test("123", "Code").Passed);
            // The pattern is anchored at both ends, so 12a fails even though it starts with
            // digits.
            var result = validator.Test("12a", "Code");
            Assert.False(result.Passed);
            Assert.Contains(result.ErrorList, e => e.Contains("Digits only"));
        }

        [Fact]
        public void XmlSafeTextConvertsBackToTheOriginal()
        {
            // The text mixes raw special characters with sequences that already look escaped, so
            // the round trip fails if either direction mistakes one for the other.
            const string text = "a<b & \"c\" &lt; &amp; &#60;";
            Assert.Equal(text, StringValidator.ConvertFromXmlSafe(StringValidator.ConvertToXmlSafe(text)));
        }

        [Fact]
        public void ExceptionExtensionsFormatReportsEnvironmentNestedExceptionsAndStack()
        {
            Exception caught;
            try
            {
                // The nested exception is expected in the report with a tab indent below the outer
                // one.
                try { throw new ArgumentException("inner problem"); }
                catch (Exception ex) { throw new InvalidOperationException("outer problem", ex); }
            }
            catch (Exception ex) { caught = ex; }
            // Data entries are expected in the report as indented key and value lines.
            caught.Data["Key"] = "Value";

            var text = caught.Format();
            Assert.Contains("Machine Name: " + Environment.MachineName, text);
            Assert.Contains("Exception Type: System.InvalidOperationException", text);
            Assert.Contains("Message: outer problem", text);
            Assert.Contains("   Key: Value", text);
            Assert.Contains("\tException Type: System.ArgumentException", text);
            Assert.Contains("\tMessage: inner problem", text);
            Assert.Contains("Stack trace:", text);
            // A pre element keeps the plain-text layout when the report is shown in a page.
            Assert.StartsWith("<pre>", caught.FormatAsHtml());
            // Format is an extension method, so it can be called on a null reference and reports a
            // message instead of throwing.
            Assert.Contains("No Exception object has been provided.", ((Exception)null).Format());
        }

        [Fact]
        public void VariantTypeNamesMapToDotnetTypesAndBack()
        {
            Assert.Equal(typeof(int), VariantTypeConverter.VariantToType("VT_I4"));
            Assert.Equal(typeof(double[]), VariantTypeConverter.VariantToType("VT_ARRAY | VT_R8"));
            // VT_ARRAY may come before or after the element type, with or without spaces around
            // the bar.
            Assert.Equal(typeof(double[]), VariantTypeConverter.VariantToType("VT_R8|VT_ARRAY"));
            // An unknown name gives null rather than an exception.
            Assert.Null(VariantTypeConverter.VariantToType("VT_NOPE"));
            foreach (var type in new[] { typeof(bool), typeof(byte), typeof(short), typeof(uint), typeof(float), typeof(string), typeof(int[]) })
                Assert.Equal(type, VariantTypeConverter.VariantToType(VariantTypeConverter.TypeToVariant(type)));
        }

        [Theory]
        [InlineData("VT_I4", "12.5", false)]
        [InlineData("VT_UI1", "256", false)]
        [InlineData("VT_R8", "1.5e3", true)]
        [InlineData("VT_BOOL", "1", false)]
        public void TypeValidatorChecksThatTextParsesAsTheVariantType(string type, string value, bool expected)
        {
            // Only parsing is judged: 12.5 is not an integer, 256 overflows an unsigned byte, and
            // 1 is not accepted as a boolean.
            Assert.Equal(expected, TypeValidator.TestVariantType(type, value, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void TypeValidatorChecksEveryElementOfAnArrayText()
        {
            var sep = new[] { ";" };
            // The text is split on the separators and each part is tested, so one bad element
            // fails the whole array.
            Assert.True(TypeValidator.TestVariantArrayType("VT_I2", "1;2;3", CultureInfo.InvariantCulture, sep, StringSplitOptions.None));
            Assert.False(TypeValidator.TestVariantArrayType("VT_I2", "1;x;3", CultureInfo.InvariantCulture, sep, StringSplitOptions.None));
        }

        [Fact]
        public void InvariantTextAndParsingIgnoreTheUserLocale()
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            // German culture swaps the decimal and group separators, so a helper that used the
            // current culture would give different text here.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("1234.5", 1234.5.ToInvString());
                // N0 adds a group separator: invariant gives 1,234 where German would give 1.234.
                Assert.Equal("1,234", 1234.ToInvString("N0"));
                double d;
                // On success Parse returns true and the parsed value, ignoring the 9.0 default.
                Assert.True(DataParser.Parse("2.5", 9.0, out d));
                Assert.Equal(2.5, d);
                int i;
                // 1,000 does not parse as an integer in the invariant culture, so Parse returns
                // false and sets the out value to the default, 7.
                Assert.False(DataParser.Parse("1,000", 7, out i));
                Assert.Equal(7, i);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Theory]
        [InlineData(1023L, "1023 bytes")]
        [InlineData(1536L, "1.50 KB")]
        [InlineData(1048576L, "1.00 MB")]
        [InlineData(3221225472L, "3.00 GB")]
        [InlineData(1099511627776L, "1.00 TB")]
        public void ByteCountsReadIn1024Steps(long bytes, string expected)
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            // The expected strings use a dot decimal, so the thread culture is set to invariant
            // for the call.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Units step by 1024 and are shown with two decimals: 1536 is 1.50 KB, while values
            // under 1024 stay in plain bytes.
            try { Assert.Equal(expected, UnitConverter.IntToByteString(bytes)); }
            finally { Thread.CurrentThread.CurrentCulture = saved; }
        }

        [Fact]
        public void BoundedQueueDropsTheOldestItemsBeyondItsCapacity()
        {
            var queue = new BoundedQueue<int>(3);
            // Enqueue returns how many items were dropped, which is none while the queue fills to
            // its capacity of 3.
            for (int i = 1; i <= 3; i++) Assert.Equal(0, queue.Enqueue(i));
            // The fourth item drops the oldest one, 1, leaving 2, 3 and 4.
            Assert.Equal(1, queue.Enqueue(4));
            Assert.Equal(new[] { 2, 3, 4 }, queue.ToArray());
        }

        [Fact]
        public void AsyncFileWriterAppendsQueuedTextInOrder()
        {
            var file = Path.GetTempFileName();
            try
            {
                using (var writer = new AsyncFileWriter(file, 10))
                {
                    writer.EnqueueTask("a");
                    writer.EnqueueTask("b");
                    writer.EnqueueTask("c");
                    // Writing happens asynchronously, so the test polls up to 100 times at 20 ms,
                    // about 2 seconds, for three characters before disposing the writer.
                    for (int n = 0; n < 100 && new FileInfo(file).Length < 3; n++) Thread.Sleep(20);
                }
                // The file text must follow the order in which the items were queued.
                Assert.Equal("abc", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AsciiTablesListEveryCodeInOrder()
        {
            var table = AsciiCharacter.GetAsciiTable();
            // The basic table has one entry for each code from 0 to 127, indexed by code, and
            // control codes are shown by name, such as NUL.
            Assert.Equal(128, table.Count);
            Assert.Equal("NUL", table[0].Character);
            Assert.Equal("A", table[65].Character);
            // The extended table is also indexed by code, so entry 200 has Number 200.
            Assert.Equal(200, AsciiCharacter.GetExtendedAsciiTable()[200].Number);
        }

        [Fact]
        public void ArrayExtensionsAndSafeInvoke()
        {
            Assert.Equal(new[] { 1, 2, 3 }, new[] { 1, 2 }.Add(3));
            // Remove takes a value, not an index: removing 2 from 1, 2, 3 leaves 1, 3, where index
            // 2 would have removed 3.
            Assert.Equal(new[] { 1, 3 }, new[] { 1, 2, 3 }.Remove(2));
            EventHandler none = null;
            // SafeInvoke on a null handler does nothing instead of throwing, so callers need no
            // null check.
            none.SafeInvoke(this);
            int calls = 0;
            EventHandler one = (s, e) => calls++;
            // A handler that is set is called exactly once.
            one.SafeInvoke(this);
            Assert.Equal(1, calls);
        }
    }
}
