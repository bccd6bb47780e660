using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;
using Xunit;

namespace DALRIZO.DataStudio.Utilities.Tests
{
    public class UtilitiesTests
    {
        [Theory]
        [InlineData("%.3f", "VT_R8", "1.23456", "1.235")]
        [InlineData("%x", "VT_I4", "255", "ff")]
        [InlineData("%5.1f", "VT_R4", "2", "  2.0")]
        [InlineData("%s", "VT_BSTR", "abc", "abc")]
        [InlineData("%d", "VT_UI1", "7", "7")]
        public void VariantTypeFormatter_converts_to_the_variant_type_then_formats(string format, string type, string value, string expected)
        {
            Assert.Equal(expected, VariantTypeFormatter.Format(format, type, value));
        }

        [Fact]
        public void VariantTypeFormatter_formats_each_value_and_fails_on_a_bad_format_or_value()
        {
            Assert.Equal(new[] { "1.0", "2.5" }, VariantTypeFormatter.Format("%.1f", "VT_R8", new object[] { "1", "2.5" }));
            Assert.Throws<FormatException>(() => VariantTypeFormatter.Format("%.1q", "VT_R8", "1"));
            Assert.Throws<FormatException>(() => VariantTypeFormatter.Format("%d", "VT_I4", "abc"));
        }

        [Fact]
        public void GetEmbeddedResourceText_reads_a_resource_and_fails_on_a_missing_one()
        {
            var assembly = Assembly.GetExecutingAssembly();
            Assert.Equal("CREATE TABLE t (id INTEGER);\n", assembly.GetEmbeddedResourceText("Tests.Resource.sql"));
            Assert.Throws<ArgumentNullException>(() => assembly.GetEmbeddedResourceText("Missing.sql"));
        }

        private class Node : TreeListItem<string>
        {
            public Node(string item) : base(item) { }
        }

        [Fact]
        public void TreeListItem_notifies_real_changes_of_check_and_expand_state()
        {
            var node = new Node("sensor");
            var raised = new List<string>();
            ((INotifyPropertyChanged)node).PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            node.IsChecked = null;
            node.IsChecked = null;
            node.IsExpanded = true;
            Assert.Equal(new[] { "IsChecked", "IsExpanded" }, raised);
            Assert.Equal("sensor", node.Item);
        }

        [Fact]
        public void DispatchingDelegateProgress_reports_at_once_on_the_thread_that_created_it()
        {
            // The other-thread path queues to the Dispatcher, which Mono does not implement.
            var reports = new List<Tuple<int, int>>();
            var progress = new DispatchingDelegateProgress<int>(v => reports.Add(Tuple.Create(v, Thread.CurrentThread.ManagedThreadId)));
            int owner = Thread.CurrentThread.ManagedThreadId;
            ((IProgress<int>)progress).Report(1);
            Assert.Equal(Tuple.Create(1, owner), reports[0]);
        }

        [Fact]
        public void MyDelegateCommand_runs_its_action_when_it_can()
        {
            bool can = false;
            int runs = 0, changes = 0;
            var command = new MyDelegateCommand(() => runs++, () => can);
            command.CanExecuteChanged += (s, e) => changes++;
            Assert.False(command.CanExecute(null));
            can = true;
            command.RaiseCanExecuteChanged();
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, runs);
            Assert.Equal(1, changes);
            Assert.True(new MyDelegateCommand(() => { }).CanExecute(null));
        }

        [Fact]
        public void DisposableWrappedResource_gives_the_resource_back_once()
        {
            var released = new List<string>();
            var wrapped = new DisposableWrappedResource<string>("db", released.Add);
            using (wrapped)
                Assert.Equal("db", wrapped.DisposableResource);
            wrapped.Dispose();
            Assert.Equal(new[] { "db" }, released);
        }

        [Theory]
        [InlineData("1.5", 1.5)]
        [InlineData("-2e3", -2000.0)]
        [InlineData("", null)]
        [InlineData(null, null)]
        [InlineData("1,5", null)]
        public void ParseAsDoubleOrNull_reads_invariant_text(string text, double? expected)
        {
            Assert.Equal(expected, text.ParseAsDoubleOrNull());
        }

        [Fact]
        public void Value_text_extensions()
        {
            Assert.Equal("0.1", 0.1.ToFloatingPointString(System.Globalization.NumberFormatInfo.InvariantInfo));
            Assert.Equal("03:07", new TimeSpan(0, 3, 7).ToMinSecString());
            Assert.Equal("75:00", TimeSpan.FromHours(1.25).ToMinSecString());
            Assert.Equal("a_b_c", "a/b\0c".ToValidFilename());
        }

        [Fact]
        public async Task TaskFactory_extensions_run_work_and_join_tasks()
        {
            Assert.Equal(42, await Task.Factory.Do(() => 42));
            int ran = 0;
            await Task.Factory.WhenAll(Task.Factory.Do(() => { ran++; }), Task.Factory.CompletedTask());
            Assert.Equal(1, ran);
            await Assert.ThrowsAsync<InvalidOperationException>(() => Task.Factory.WhenAll(Task.Factory.Do(() => { throw new InvalidOperationException(); })));
            await Assert.ThrowsAsync<TaskCanceledException>(() => Task.Factory.Do(() => { }, new CancellationToken(true)));
        }
    }
}
