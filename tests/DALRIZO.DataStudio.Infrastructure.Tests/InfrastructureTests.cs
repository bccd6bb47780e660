/*
 * Checks three infrastructure extensions. ContinueWithEx, on plain and typed tasks, reports
 * faulted antecedents to an IExceptionHandler and still runs the continuation. FromString parses
 * enum setting text, and each graph image format maps to a save-file filter string.
 * RecordingHandler keeps every task it is asked to log, so the count can be checked after each
 * step.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Xunit;

namespace DALRIZO.DataStudio.Infrastructure.Tests
{
    public class InfrastructureTests
    {
        private class RecordingHandler : IExceptionHandler
        {
            public readonly List<Task> Logged = new List<Task>();
            public void LogTaskException(params Task[] tasks) { Logged.AddRange(tasks); }
            public void LogTaskException<T>(params Task<T>[] tasks) { Logged.AddRange(tasks); }
            public void Handle(Exception ex, string title, string message = "") { }
            public void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) { }
            public void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e) { }
        }

        [Fact]
        public async Task ContinueWithExLogsAFaultAndStillRunsTheContinuation()
        {
            var handler = new RecordingHandler();
            var failed = Task.Run(() => { throw new InvalidOperationException(); });
            Task seen = null;
            // The continuation receives the faulted task itself and completes, so awaiting it does
            // not rethrow.
            await failed.ContinueWithEx(t => seen = t, handler, CancellationToken.None);
            Assert.Same(failed, seen);
            Assert.Equal(new Task[] { failed }, handler.Logged);

            var typedFailed = Task.Run(new Func<int>(() => { throw new InvalidOperationException(); }));
            // Reading t.Result here would rethrow, so the continuation maps the fault to -1.
            Assert.Equal(-1, await typedFailed.ContinueWithEx(t => t.IsFaulted ? -1 : t.Result, handler, CancellationToken.None));
            await typedFailed.ContinueWithEx(t => { }, handler, CancellationToken.None);
            // Each continuation on a faulted task logs that task again: failed once plus
            // typedFailed twice make 3.
            Assert.Equal(3, handler.Logged.Count);

            Assert.Equal(8, await Task.FromResult(4).ContinueWithEx(t => t.Result * 2, handler, CancellationToken.None));
            await Task.FromResult(0).ContinueWithEx(t => { }, handler, CancellationToken.None);
            // Tasks that completed normally are not logged, so the count stays at 3.
            Assert.Equal(3, handler.Logged.Count);
        }

        [Fact]
        public void FromStringParsesASettingIntoItsEnumAndRejectsUnknownText()
        {
            Assert.Equal(FilteredGraphMode.Line, "Line".FromString<FilteredGraphMode>());
            // Matching is case-sensitive, so "line" is rejected.
            Assert.Throws<ArgumentException>(() => "line".FromString<FilteredGraphMode>());
            Assert.Throws<ArgumentNullException>(() => ((string)null).FromString<FilteredGraphMode>());
        }

        [Theory]
        [InlineData(EGraphImageFormat.Pdf, "Pdf files|*.pdf|All files|*.*")]
        [InlineData(EGraphImageFormat.Flash, "Flash files|*.swf|All files|*.*")]
        public void SaveFileFilterFollowsTheImageFormat(EGraphImageFormat format, string expected)
        {
            Assert.Equal(expected, format.GraphImageFormatToSaveFileFilter());
        }
    }
}
