/*
 * Checks three utilities: printf-style formatting of values converted to a named variant type,
 * reading embedded resource text, and a progress reporter that calls its delegate directly on the
 * thread that created it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;
using Xunit;

namespace DALRIZO.DataStudio.Utilities.Tests
{
    public class UtilitiesTests
    {
        [Theory]
        [InlineData("%.3f", "VT_R8", "1.23456", "1.235")]
        [InlineData("%5.1f", "VT_R4", "2", "  2.0")]
        [InlineData("%s", "VT_BSTR", "abc", "abc")]
        [InlineData("%d", "VT_UI1", "7", "7")]
        public void VariantTypeFormatterConvertsToTheVariantTypeThenFormats(string format, string type, string value, string expected)
        {
            // Values arrive as strings and are converted first. For example, 1.23456 as VT_R8
            // rounds to 1.235 under %.3f, and %5.1f pads 2.0 to a width of five.
            Assert.Equal(expected, VariantTypeFormatter.Format(format, type, value));
        }

        [Fact]
        public void VariantTypeFormatterFormatsEachValueAndFailsOnABadFormatOrValue()
        {
            Assert.Equal(new[] { "1.0", "2.5" }, VariantTypeFormatter.Format("%.1f", "VT_R8", new object[] { "1", "2.5" }));
            // An unknown conversion letter fails with FormatException, and so does text that
            // cannot become VT_I4.
            Assert.Throws<FormatException>(() => VariantTypeFormatter.Format("%.1q", "VT_R8", "1"));
            Assert.Throws<FormatException>(() => VariantTypeFormatter.Format("%d", "VT_I4", "abc"));
        }

        [Fact]
        public void GetEmbeddedResourceTextReadsAResourceAndFailsOnAMissingOne()
        {
            var assembly = Assembly.GetExecutingAssembly();
            Assert.Equal("CREATE TABLE t (id INTEGER);\n", assembly.GetEmbeddedResourceText("Tests.Resource.sql"));
            // A missing resource name surfaces as ArgumentNullException, not as a null result.
            Assert.Throws<ArgumentNullException>(() => assembly.GetEmbeddedResourceText("Missing.sql"));
        }

        [Fact]
        public void DispatchingDelegateProgressReportsAtOnceOnTheThreadThatCreatedIt()
        {
            // The other-thread path queues to the Dispatcher, which Mono does not implement.
            var reports = new List<Tuple<int, int>>();
            var progress = new DispatchingDelegateProgress<int>(v => reports.Add(Tuple.Create(v, Thread.CurrentThread.ManagedThreadId)));
            int owner = Thread.CurrentThread.ManagedThreadId;
            ((IProgress<int>)progress).Report(1);
            // The report ran before Report returned and on the creating thread, so nothing was
            // queued.
            Assert.Equal(Tuple.Create(1, owner), reports[0]);
        }
    }
}
