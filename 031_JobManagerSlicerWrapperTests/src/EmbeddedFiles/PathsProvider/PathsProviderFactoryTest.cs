/*
 * Checks how PathsProviderFactory maps the printer type id from IPrinterDetailsProvider to a paths
 * provider type, and checks that the PrinterType enum covers the machines listed in a SQLite
 * database. The factory tests build a mocked details provider through a shared helper and then
 * call GetPathsProviderType. An id outside the enum must throw NotSupportedException, and every
 * enum value must map to the type given in a hand-written table. WhenAddingNewPrinter is a
 * separate top-level class that reads machine ids from the database before each test and fails if
 * any id lacks an enum member, which keeps the database, the enum and the table in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Dapper;
using FluentAssertions;
using JobManager.SlicerWrapper.Utils;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.PathsProvider;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace JobManager.SlicerWrapper.Tests.EmbeddedFiles.PathsProvider
{
  [TestClass]
  public class PathsProviderFactoryTest
  {
    /// <summary>
    /// Returns the mock itself, so callers pass its Object into the factory; every GetPrinterTypeId
    /// call on it answers the given id.
    /// </summary>
    private static Mock<IPrinterDetailsProvider> CreatePrinterTypeIdProviderMock(int printerTypeId)
    {
      var printerTypeIdProvider = new Mock<IPrinterDetailsProvider>();
      printerTypeIdProvider.Setup(x => x.GetPrinterTypeId()).Returns(printerTypeId);
      return printerTypeIdProvider;
    }

    [TestClass]
    public class WhenInitializingInstance
    {
      [TestClass]
      public class AndPrinterTypeIdProviderIsNull
      {
        [TestMethod]
        public void ShouldThrowArgumentNullException()
        {
          // Given
          // When
          Func<IPathsProviderFactory> func = () => new PathsProviderFactory(null);

          // Then
          func.Should().Throw<ArgumentNullException>();
        }
      }
    }

    [TestClass]
    public class WhenGettingPathsProviderType
    {
      [TestClass]
      public class AndPrinterTypeIdIsNotDefinedInEnum
      {
        /// <summary>
        /// The id comes from a lazy search over Enumerable.Range(int.MinValue, int.MaxValue), which
        /// covers int.MinValue through -2, and takes the first value PrinterType does not define;
        /// if every value in that range were defined, First would throw InvalidOperationException.
        /// </summary>
        [TestMethod]
        public void ShouldThrowNotSupportedException()
        {
          // Given
          int nonDefinedPrinterTypeId = Enumerable.Range(int.MinValue, int.MaxValue)
            .First(x => !Enum.IsDefined(typeof (PrinterType), x));
          Mock<IPrinterDetailsProvider> printerTypeIdProviderMock = CreatePrinterTypeIdProviderMock(nonDefinedPrinterTypeId);
          var factory = new PathsProviderFactory(printerTypeIdProviderMock.Object);

          // When
          Func<Type> func = () => factory.GetPathsProviderType();

          // Then
          func.Should().Throw<NotSupportedException>();
        }
      }

      [TestClass]
      public class AndPrinterTypeIdIsDefinedInEnum
      {
        [TestMethod]
        public void ShouldReturnCorrectProviderTypeForEveryEnumValue()
        {
          // Given
          PrinterType[] definedPrinterTypes = Enum.GetValues(typeof (PrinterType))
            .Cast<PrinterType>()
            .ToArray();

          // Pairs each expected enum value, written as a cast of its number, with the provider
          // type the factory should return; the loop below indexes this dictionary with every
          // defined enum value, so each member needs a key here.
          var expectedProviderTypesMapping = new Dictionary<PrinterType, Type>
          {
            {(PrinterType) 2635, typeof (J55PathsProvider) },
            {(PrinterType) 2632, typeof (J55PathsProvider) },
            {(PrinterType) 2732, typeof (J55PathsProvider) },
            {(PrinterType) 2631, typeof (J55PathsProvider) },
            {(PrinterType) 2830, typeof (J55PathsProvider) },
            {(PrinterType) 2637, typeof (J55PathsProvider) },
            {(PrinterType) 2733, typeof (J55PathsProvider) },
            {(PrinterType) 2636, typeof (J55PathsProvider) },
            {(PrinterType) 2633, typeof (J55PathsProvider) },
            {(PrinterType) 2730, typeof (J55PathsProvider) },
            {(PrinterType) 2731, typeof (J55PathsProvider) },
            {(PrinterType) 2279, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2261, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2258, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2257, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2290, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 8260, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 8350, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2280, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 8490, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 8460, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2282, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 8504, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 8283, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2083, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2073, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2063, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2100, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 4100, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2269, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2017, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2016, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2010, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2002, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2000, typeof (DefaultRegistryPathsProvider) },
            {(PrinterType) 2015, typeof (DefaultRegistryPathsProvider) }
          };

          // Except yields the enum values that have no entry in the table; keys in the table that
          // the enum does not define are not detected by this check.
          PrinterType[] unexpectedlyMappedPrinterTypes = definedPrinterTypes
            .Except(expectedProviderTypesMapping.Keys)
            .ToArray();

          // Failing here gives a message that lists the unlisted printer types, instead of a
          // KeyNotFoundException from the dictionary lookup in the loop; a new enum member added
          // without a table entry shows up in this list.
          if (unexpectedlyMappedPrinterTypes.Any())
          {
            Assert.Fail(
              "Test is inconclusive because the following printer types are mapped to paths providers:\n" +
              string.Join("\n", unexpectedlyMappedPrinterTypes.Select(x => string.Format("   {0}", x))));
          }

          // A new mock and factory are created for each value, so each lookup sees only its own
          // printer type id.
          foreach (PrinterType printerType in definedPrinterTypes)
          {
            // When
            Type pathsProviderType = new PathsProviderFactory(CreatePrinterTypeIdProviderMock((int) printerType).Object)
              .GetPathsProviderType();

            // Then
            pathsProviderType.Should().Be(expectedProviderTypesMapping[printerType]);
          }
        }
      }
    }
  }

  [TestClass]
  public class WhenAddingNewPrinter
  {
    /// <summary>
    /// Filled by Setup, which the TestInitialize attribute runs before each test method.
    /// </summary>
    private Machine[] _releasedPrinters;

    /// <summary>
    /// The database path is relative to the test's working directory, three levels up and then into
    /// build/server/ServerDB; if that file cannot be opened or lacks the table, Setup throws and
    /// the assertions never run.
    /// </summary>
    [TestInitialize]
    public void Setup()
    {
      // Machine types are stored in the table tblLovMachine.

      string pathsToSetupDatabase = Path.Combine("..", "..", "..", "build", "server", "ServerDB", "Studio.sqlite");
      using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + pathsToSetupDatabase))
      {
        // The column aliases PrinterTypeId and Name let Dapper map each row onto the matching
        // Machine property by name.
        _releasedPrinters = connection.Query<Machine>(@"
                    select machineType as PrinterTypeId, machineName as Name
                    from tblLovMachine").ToArray();
      }
    }

    [TestMethod]
    public void ShouldAddThatPrinterToEnum()
    {
      // Keeps the database machines whose id is not a declared PrinterType member, which are the
      // printers the enum still lacks.
      Machine[] unmappedMachines = _releasedPrinters
        .Where(x => !Enum.IsDefined(typeof (PrinterType), x.PrinterTypeId))
        .ToArray();

      var details = unmappedMachines
        .Select(x => string.Format("    {0} (machineType = {1})", x.Name, x.PrinterTypeId))
        .ToArray();
      // A non-empty list fails the test with one line per missing machine: four spaces, the name,
      // then the machineType in parentheses.
      if (details.Length != 0)
      {
        Assert.Fail(
          "The following printers are existing but are missing in the 'PrinterType' enum:\n" +
          string.Join("\n", details));
      }
    }

    /// <summary>
    /// Row type for the Dapper query in Setup; its property names must match the column aliases
    /// used there.
    /// </summary>
    private class Machine
    {
      public int PrinterTypeId { get; set; }
      public string Name { get; set; }
    }
  }
}
