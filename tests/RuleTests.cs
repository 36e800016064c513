/*
 * Each test builds one view-model, collection, converter or control type directly, without the
 * host, and checks the rule the jobs depend on: counting, result storage, bulk notification,
 * command guarding, value mapping, selection mirroring and string lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using SYSlog.Controls;
using SYSlog.Converters;
using SYSlog.Localization;
using SYSlog.Models;
using SYSlog.ViewModels;
using Xunit;

namespace SYSlog.Tests
{
    /// <summary>
    /// The rules the jobs rest on, and the controls and strings the views use.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TaskCounterFinishesWhenTheCountReturnsToZeroAndCannotEndBelowIt()
        {
            var counter = new TaskCounter();
            int finished = 0;
            // The handler counts how often the queue reports finishing.
            counter.FinishedQueue += (sender, diff, total, busy) => finished++;
            counter.BeginTask();
            counter.BeginTask();
            counter.EndTask();
            Assert.Equal(0, finished);
            // Finishing is raised only when the count falls back to zero, not on each EndTask.
            counter.EndTask();
            Assert.Equal(1, finished);
            // Assert.Throws needs exactly Exception, not a subclass, and the count stays at zero
            // afterwards.
            Assert.Throws<Exception>(() => counter.EndTask());
            Assert.Equal(0, counter.Count);
        }

        [Fact]
        public void AsyncResultThrowsBeforeAResultAndRethrowsAStoredError()
        {
            var ar = new AsyncResult<string>(null, null);
            // Reading before any result or error is stored throws exactly Exception.
            Assert.Throws<Exception>(() => ar.GetResult());
            var error = new InvalidOperationException();
            ar.SetError(error);
            // Assert.Same shows the stored instance is rethrown as is, not wrapped.
            Assert.Same(error, Assert.Throws<InvalidOperationException>(() => ar.GetResult()));
        }

        [Fact]
        public void AddAllRaisesOneReset()
        {
            var collection = new BulkObservableCollection<int>();
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (sender, e) => actions.Add(e.Action);
            collection.AddAll(new[] { 1, 2, 3 });
            // Three items produce one Reset notification instead of three Add notifications, and
            // their order is kept.
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, actions);
            Assert.Equal(new[] { 1, 2, 3 }, collection);
        }

        [Fact]
        public void NotificationCommandRefusesToExecuteWhenItCannot()
        {
            bool ran = false;
            // The guard always returns false, so Execute must throw without running the action.
            var command = new NotificationCommand(new LogEntry("message", "source"), p => ran = true, p => false);
            Assert.Throws<InvalidOperationException>(() => command.Execute(null));
            Assert.False(ran);
        }

        [Fact]
        public void BooleanToVisibilityConverterMapsBothWays()
        {
            var converter = new BooleanToVisibilityConverter();
            Assert.Equal(Visibility.Visible, converter.Convert(true, null, null, null));
            Assert.Equal(Visibility.Collapsed, converter.Convert(false, null, null, null));
            // Null maps like false.
            Assert.Equal(Visibility.Collapsed, converter.Convert(null, null, null, null));
            Assert.Equal(true, converter.ConvertBack(Visibility.Visible, null, null, null));
            Assert.Equal(false, converter.ConvertBack(Visibility.Collapsed, null, null, null));
            // A string is not a Visibility value, so it maps to false even though its text
            // matches.
            Assert.Equal(false, converter.ConvertBack("Visible", null, null, null));
        }

        [Fact]
        public void BindableDataGridMirrorsOneAndSeveralSelectedRows()
        {
            var grid = new BindableDataGrid();
            grid.SelectedItem = "a";
            // Setting SelectedItem replaces the mirrored list rather than appending to it.
            grid.SelectedItem = "b";
            Assert.Equal(new object[] { "b" }, grid.SelectedItemsList);
            // Adding to SelectedItems appends, so the list then holds both rows.
            grid.SelectedItems.Add("c");
            Assert.Equal(new object[] { "b", "c" }, grid.SelectedItemsList);
            grid.SelectedItem = "d";
            Assert.Equal(new object[] { "d" }, grid.SelectedItemsList);
        }

        [Fact]
        public void LocalizedStringsServesEveryStringOfTheTable()
        {
            // The table's properties are read with a null target, so each string must be static.
            Type table = new LocalizedStrings().StringLibrary.GetType();
            foreach (var property in table.GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                // The property name is the failure message, so a missing string is named in the
                // result.
                Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.Name);
            }
            // The completed message has a format slot that takes the log's name.
            Assert.Equal("The log kernel has been downloaded.", string.Format(StringLibrary.LogDownloadCompletedMessage, "kernel"));
        }
    }
}
