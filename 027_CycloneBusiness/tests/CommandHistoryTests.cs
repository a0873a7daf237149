/*
 * Checks that the command history replaces a repeated command and orders its items by the chosen
 * sort type. It also checks that its JSON converter round-trips both the sort type and the items.
 */
using System;
using System.Linq;
using Common.Hardware;
using Cyclone.Business.Configurations.Converters;
using Cyclone.Business.Models;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;

namespace Cyclone.Business.Tests
{
    [TestClass]
    public class CommandHistoryTests
    {
        /// <summary>
        /// The fourth item repeats the first item's format and command with a later day, so it
        /// replaces it. The third item has the same text but another format, so it stays.
        /// </summary>
        private static CommandHistory Create()
        {
            var history = new CommandHistory();
            history.Add(new CommandHistoryItem(MessageFormat.Tcl, "b", new DateTime(2020, 1, 1)));
            history.Add(new CommandHistoryItem(MessageFormat.Tcl, "a", new DateTime(2020, 1, 2)));
            history.Add(new CommandHistoryItem(MessageFormat.Json, "b", new DateTime(2019, 1, 1)));
            history.Add(new CommandHistoryItem(MessageFormat.Tcl, "b", new DateTime(2020, 1, 3)));
            return history;
        }

        [TestMethod]
        public void Add_ReplacesTheSameCommandAndItemsFollowSortType()
        {
            var history = Create();

            // Three items remain, newest first by default: days 3, 2 and 1.
            history.Items.Select(i => i.Timestamp.Day).Should().Equal(3, 2, 1);
            history.SortType = CommandHistorySortType.AlphabeticallyAscending;
            history.Items.First().Command.Should().Be("a");
        }

        [TestMethod]
        public void Converter_KeepsSortTypeAndItems()
        {
            var history = Create();
            history.SortType = CommandHistorySortType.TimeAscending;
            var converter = new CommandHistoryJsonConverter();

            var json = JsonConvert.SerializeObject(history, converter);
            var read = JsonConvert.DeserializeObject<CommandHistory>(json, converter);

            read.SortType.Should().Be(CommandHistorySortType.TimeAscending);
            // The items are compared element by element, in the same order.
            read.Items.Should().Equal(history.Items);
        }
    }
}
