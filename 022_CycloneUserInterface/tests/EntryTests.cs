using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Business.Configuration.Logical;
using Common.Business.Factories;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.ViewModels;
using Cyclone.UserInterface.ViewModels.Logical;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.Tests
{
    [TestClass]
    public class EntryTests
    {
        /// <summary>
        /// Builds a mock core value whose properties keep whatever is assigned to them, through
        /// SetupAllProperties, so a test can read back what Apply wrote; ValueType is fixed so the
        /// view model can choose a conversion by type.
        /// </summary>
        private static Mock<T> Core<T>(ValueType type) where T : class, ICoreValue
        {
            var mock = new Mock<T>();
            mock.SetupAllProperties();
            mock.Setup(c => c.ValueType).Returns(type);
            return mock;
        }

        [TestMethod]
        public void RuntimeValuesApplyConvertsTextAndStopsAtTextThatDoesNotConvert()
        {
            // Invariant culture makes "2.5" parse as two and a half on any machine; a culture that
            // uses a comma as the decimal separator would not parse it that way.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var b = Core<IBooleanCoreValue>(ValueType.Boolean);
            var f = Core<IFloatCoreValue>(ValueType.Float);
            var i = Core<IIntegerCoreValue>(ValueType.Integer);
            var s = Core<IStringCoreValue>(ValueType.String);
            f.Object.Value = 1.5f;
            var vm = new EnterRuntimeValuesViewModel(new ICoreValue[] { b.Object, f.Object, i.Object, s.Object });
            // Each entry starts from its core value's current value, so the float entry shows the
            // 1.5 set above.
            vm.Entries[1].Value.Should().Be(1.5f);

            // Each entry takes text, and Apply converts it to the type of its core value: boolean,
            // float, integer or string.
            vm.Entries[0].Value = "true";
            vm.Entries[1].Value = "2.5";
            vm.Entries[2].Value = "7";
            vm.Entries[3].Value = "abc";
            vm.Apply();
            b.Object.Value.Should().BeTrue();
            f.Object.Value.Should().Be(2.5f);
            i.Object.Value.Should().Be(7);
            s.Object.Value.Should().Be("abc");

            // "seven" does not parse as an integer, so Apply throws FormatException at the third
            // entry, and the string entry after it is never written, leaving "abc".
            vm.Entries[2].Value = "seven";
            vm.Entries[3].Value = "later";
            vm.Invoking(v => v.Apply()).Should().Throw<FormatException>();
            s.Object.Value.Should().Be("abc");
            ((Action)(() => new EnterRuntimeValuesViewModel(null))).Should().Throw<ArgumentNullException>();
        }

        [TestMethod]
        public void RuntimeValuesApplyAfterANullMapEntryWritesEachValueToItsOwnItem()
        {
            var s = Core<IStringCoreValue>(ValueType.String);
            var i = Core<IIntegerCoreValue>(ValueType.Integer);
            // The null slot gets no entry, so Entries has two items: Entries[0] maps to the string
            // and Entries[1] to the integer, which is the third item passed in.
            var vm = new EnterRuntimeValuesViewModel(new ICoreValue[] { s.Object, null, i.Object });

            vm.Entries[0].Value = "abc";
            // The value of Entries[1] must reach the integer item, not the null slot next to the
            // string.
            vm.Entries[1].Value = "7";
            vm.Apply();
            s.Object.Value.Should().Be("abc");
            i.Object.Value.Should().Be(7);
        }

        [TestMethod]
        public void ParametersAreListedByCategoryWithoutReorderingTheirSource()
        {
            // Local helper that builds a mock parameter reporting only the given category.
            IParameter Parameter(Category category) => Mock.Of<IParameter>(p => p.Category == category);
            var parameters = new[] { Parameter(Category.None), Parameter(Category.Unknown) };
            var vm = new EnterParametersViewModel(parameters);

            // ParameterList comes out ordered by category, which here puts the Unknown parameter
            // first.
            vm.ParameterList.Should().Equal(parameters[1], parameters[0]);
            // The source array keeps its order, so the sort is made on a new sequence and not in
            // place.
            parameters[0].Category.Should().Be(Category.None);
            ((Action)(() => new EnterParametersViewModel(null))).Should().Throw<ArgumentNullException>();
        }

        [TestMethod]
        public void RepeatOffersTheIntegerParametersOfACategory()
        {
            // DefaultValue.Empty makes calls that are not set up return empty collections instead
            // of null.
            var adapter = new Mock<IParameterManagerAdapter> { DefaultValue = DefaultValue.Empty };
            // The Maintenance category offers one integer and one float parameter; only the
            // integer should reach the tree.
            adapter.Setup(a => a.GetParameters(Category.Maintenance, true)).Returns(new[]
            {
                Mock.Of<IParameter>(p => p.ParameterIDs == ParameterIDs.ScanningCycles && p.ValueType == ValueType.Integer),
                Mock.Of<IParameter>(p => p.ParameterIDs == ParameterIDs.CartridgeLoadCellSlope11 && p.ValueType == ValueType.Float)
            });
            // Remove comes before Add so that this mock replaces any adapter an earlier test left
            // in the shared repository.
            InterfaceRepository.Remove(typeof(IParameterManagerAdapter));
            InterfaceRepository.Add(typeof(IParameterManagerAdapter), adapter.Object);

            var tree = new RepeatViewModel(Mock.Of<IOperationConfigurationFactory>()).CategoryTree;

            // Expect one category node holding one child, ScanningCycles, the integer parameter.
            tree.Should().ContainSingle().Which.Children.Cast<ParameterTypeViewModel>().Should().ContainSingle()
                .Which.ParameterIDs.Should().Be(ParameterIDs.ScanningCycles);
        }

        [TestMethod]
        public void EmbeddedSequenceBranchCreateConfiguration_WhenEntriesWereEdited_SavesTheEditedEntries()
        {
            // The stored branch holds one sequence, ("Purge", 7, 2).
            var stored = new EmbeddedSequenceBranchConfiguration("Branch", 2, new List<Tuple<string, int, int>> { Tuple.Create("Purge", 7, 2) });
            var vm = new EmbeddedSequenceBranchViewModel(new OperationConfigurationFactory(Mock.Of<IPrimitivesConfiguration>()), TimeSpan.FromSeconds(30), stored);
            // Raises the multiple of the stored row from 2 to 3, then appends a new "Wipe" row.
            vm.SequenceIntervals[0].Multiple = 3;
            vm.Add("Wipe");

            var configuration = (IEmbeddedSequenceBranchConfiguration)vm.CreateConfiguration(2, 3);

            // The edited row is saved as ("Purge", 7, 3); the added row is saved with -1 and
            // multiple 1. Saving also clears HasChanges.
            configuration.Sequences.Should().Equal(Tuple.Create("Purge", 7, 3), Tuple.Create("Wipe", -1, 1));
            vm.HasChanges.Should().BeFalse();
        }

        [TestMethod]
        public void ParametersLoaderLoadParameters_WhenARowMidwayHasInvalidAccessRights_LeavesTheDatabaseUntouched()
        {
            var adapter = new Mock<IParameterManagerAdapter>();
            InterfaceRepository.Remove(typeof(IParameterManagerAdapter));
            InterfaceRepository.Add(typeof(IParameterManagerAdapter), adapter.Object);
            // Three CSV rows; the middle one has "Nobody" where the other rows have "Full", which
            // the test name calls invalid access rights.
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "ScanningCycles,Cycles,Maintenance,Status,,,a,String,,,,Full,0",
                "AirBlastPurgeDuration,Purge,Maintenance,Status,,,b,String,,,,Nobody,0",
                "AirPressurePurgeDuration,Purge,Maintenance,Status,,,c,String,,,,Full,0"
            });
            // DefaultValue.Mock lets the factory hand back mock parameters for calls that are not
            // set up.
            var vm = new ParametersLoaderViewModel(new Mock<IParameterFactory> { DefaultValue = DefaultValue.Mock }.Object);

            vm.LoadParameters(file);
            File.Delete(file);

            // The failure on the middle row is reported in LoadResults, and neither ClearDatabase
            // nor SetParameters runs. The whole file must therefore be read and checked before the
            // database is changed, and the valid first row must not be written on its own.
            vm.LoadResults.Should().Contain(r => r.StartsWith("Exception loading parameters file"));
            adapter.Verify(a => a.ClearDatabase(), Times.Never());
            adapter.Verify(a => a.SetParameters(It.IsAny<IParameter[]>(), It.IsAny<bool>()), Times.Never());
        }

        [TestMethod]
        public void ParametersLoaderLoadParameters_WhenTheFileCannotBeOpened_ReportsTheError()
        {
            var adapter = new Mock<IParameterManagerAdapter>();
            InterfaceRepository.Remove(typeof(IParameterManagerAdapter));
            InterfaceRepository.Add(typeof(IParameterManagerAdapter), adapter.Object);
            var vm = new ParametersLoaderViewModel(Mock.Of<IParameterFactory>());

            // A random name in the temp folder points at a file that does not exist, so opening it
            // fails.
            vm.LoadParameters(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

            // The open failure goes into LoadResults instead of escaping, and the database is not
            // cleared.
            vm.LoadResults.Should().Contain(r => r.StartsWith("Exception loading parameters file"));
            adapter.Verify(a => a.ClearDatabase(), Times.Never());
        }

        [TestMethod]
        public void EditorsRefuseEmptyTextAndMarkEditedDocumentsDirty()
        {
            // Each editor is built by type name with a file path.
            var json = CommandTests.Create<IDocumentViewModel>("Dock.JsonEditorViewModel", "/tmp/a.json");
            var tcl = CommandTests.Create<IDocumentViewModel>("Dock.TclEditorViewModel", "/tmp/b.tcl");
            var text = CommandTests.Create<IDocumentViewModel>("Dock.TextEditorViewModel", "/tmp/c.txt");
            foreach (var editor in new[] { json, tcl })
            {
                // The JSON and Tcl editors refuse empty or null text and accept any other text.
                editor.IsValidToSend("").Should().BeFalse();
                editor.IsValidToSend(null).Should().BeFalse();
                editor.IsValidToSend("x").Should().BeTrue();
            }
            // The plain text editor refuses even non-empty text.
            text.IsValidToSend("x").Should().BeFalse();

            // The title is the file name of the path; editing the document text sets IsDirty and
            // appends "*" to the title.
            json.Title.Should().Be("a.json");
            json.IsDirty.Should().BeFalse();
            json.Document.Text = "{}";
            json.IsDirty.Should().BeTrue();
            json.Title.Should().Be("a.json*");
        }
    }
}
