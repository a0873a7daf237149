/*
 * Tests the parameter manager against a real parameter database that is created in a fresh
 * temporary data folder before each test and deleted after it. The database is built through the
 * data-access context and seeded with three rows, then a manager is made over a repository that
 * reads it. Every test starts from PlatterPosition 5 in the range 0 to 10, ShareFolderPath "share"
 * and MTConnectAuthorizationStatus 2. CreateParameterDatabase sets the process-wide data folder,
 * so it must run before the repository or the manager is made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Business.Managers;
using Common.DataAccess;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Parameters;
using Common.DataAccess.Repositories;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.EntityFrameworkCore;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using ValueType = Common.Services.ValueType;

namespace Common.Business.Tests
{
    [TestClass]
    public class ParameterManagerTests
    {
        /// <summary>
        /// The folder of the current test's database, deleted in cleanup.
        /// </summary>
        private string _folder;
        private ParameterManager _manager;

        [TestInitialize]
        public void CreateDatabase()
        {
            // Values and ranges are stored as strings; a null min and max leaves the string
            // parameter without a range.
            _folder = CreateParameterDatabase(Row(ParameterIDs.PlatterPosition, ValueType.Integer, "5", "0", "10"), Row(ParameterIDs.ShareFolderPath, ValueType.String, "share", null, null),
                Row(ParameterIDs.MTConnectAuthorizationStatus, ValueType.Integer, "2", "0", "9"));
            _manager = CreateManager();
        }

        [TestCleanup]
        public void DeleteDatabase() => Directory.Delete(_folder, true);

        /// <summary>
        /// A new parameter database holding the rows, in a new data folder that becomes
        /// PlatformSettings.DataFolderPath; returns the folder, which the test deletes.
        /// </summary>
        internal static string CreateParameterDatabase(params object[] rows)
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            PlatformSettings.DataFolderPath = folder;
            // The context type is internal, so it is looked up by name in the repository's
            // assembly and created through its non-public constructor. It uses the data folder set
            // just above.
            using (var db = (DbContext)Activator.CreateInstance(typeof(ParameterRepository).Assembly.GetType("Common.DataAccess.Repositories.ParameterDbContext"), true))
            {
                // Creates the schema in the empty database before the rows are seeded.
                db.Database.EnsureCreated();
                db.AddRange(rows);
                db.SaveChanges();
            }
            return folder;
        }

        /// <summary>A parameter manager over the data folder's parameter database; it reads MTConnectAuthorizationStatus when it is made.</summary>
        internal static ParameterManager CreateManager() =>
            new ParameterManager(new ParameterRepository(Mock.Of<IErrorHandler>()), Mock.Of<IParameterDomination>(),
                Mock.Of<IPositionCompensation>(), Mock.Of<IDefaultParameterRepository>(), UpgradeStage.None, Mock.Of<IErrorHandler>());

        /// <summary>
        /// Value and DefaultValue get the same text, and the enum values are stored as their
        /// numbers.
        /// </summary>
        internal static Parameter Row(ParameterIDs id, ValueType type, string value, string min, string max) =>
            new Parameter { Id = (long)id, Name = id.ToString(), Type = (int)type, Value = value, DefaultValue = value, MinValue = min, MaxValue = max };

        [TestMethod]
        public void SetValue_StoresTheValue_AndAnnouncesTheChange()
        {
            _manager.MTConnectAuthorizationStatus.Should().Be(2);
            ParameterValueChangedEventArgs changed = null;
            _manager.ParameterValueChanged += e => changed = e;

            // A long is accepted for an integer parameter, and both the typed and the untyped
            // getter then read 7.
            _manager.SetValue(ParameterIDs.PlatterPosition, 7L).Should().Be(ResponseCode.Success);
            _manager.GetIntegerValue(ParameterIDs.PlatterPosition).Should().Be(7);
            _manager.GetValue(ParameterIDs.PlatterPosition).Should().Be(7);
            (changed.ParameterType, changed.ParameterValue).Should().Be((ParameterIDs.PlatterPosition, (object)7L));
            // With bypassCache both the write and the read go around the cache, so the read sees
            // the stored value directly.
            _manager.SetValue(ParameterIDs.ShareFolderPath, "other", bypassCache: true).Should().Be(ResponseCode.Success);
            _manager.GetStringValue(ParameterIDs.ShareFolderPath, bypassCache: true).Should().Be("other");
        }

        [TestMethod]
        public void SetValue_RejectsValuesOutOfRange_OfAnotherType_AndOfNoParameterType()
        {
            // 11 is above the stored maximum of 10.
            _manager.SetValue(ParameterIDs.PlatterPosition, 11).Should().Be(ResponseCode.GeneralFailure);
            // A value of another type fails on reading the old value for the log.
            _manager.Invoking(m => m.SetValue(ParameterIDs.ShareFolderPath, true)).Should().Throw<ArgumentOutOfRangeException>();
            // A DateTime is not a parameter value type and is refused without throwing.
            _manager.SetValue(ParameterIDs.PlatterPosition, DateTime.Now).Should().Be(ResponseCode.ArgumentInvalid);
            // None of the refused writes changed the stored 5.
            _manager.GetIntegerValue(ParameterIDs.PlatterPosition).Should().Be(5);

            // A new range is checked with the value.
            _manager.SetAllValues(ParameterIDs.PlatterPosition, (12, 12, null, 10)).Should().Be(ResponseCode.GeneralFailure);
            // In these tuples the last item acts as the maximum. With 10, the value 12 is out of
            // range and nothing is written; with 20, both the range and the value are accepted.
            _manager.SetAllValues(ParameterIDs.PlatterPosition, (12, 12, null, 20)).Should().Be(ResponseCode.Success);
            _manager.GetIntegerValue(ParameterIDs.PlatterPosition).Should().Be(12);
        }

        [TestMethod]
        public void SetParameters_SendsTheSavedValuesToTheFirmware()
        {
            var printer = new Mock<IPrinter>();
            IList<KeyValuePair<ParameterIDs, object>> sent = null;
            // Captures the list the manager sends and reports success.
            printer.Setup(p => p.SetParameters(It.IsAny<IList<KeyValuePair<ParameterIDs, object>>>()))
                .Callback<IList<KeyValuePair<ParameterIDs, object>>>(l => sent = l).Returns(true);
            // The manager sends parameters to the printer this property holds.
            _manager.Printer = printer.Object;
            // A separate parameter object built from the stored one, with only its Value changed
            // to 3.
            var parameter = new IntegerParameter((IntegerParameter)_manager.GetParameter(ParameterIDs.PlatterPosition)) { Value = 3 };

            _manager.SetParameters(new IParameter[] { parameter }).Should().Be(ResponseCode.Success);

            // Exactly one pair is sent, carrying the new value 3.
            sent.Should().Equal(new[] { new KeyValuePair<ParameterIDs, object>(ParameterIDs.PlatterPosition, 3) });
            // A save on the printer follows the send.
            printer.Verify(p => p.SaveParameters());
            // An empty list is refused as an invalid argument.
            _manager.SetParameters(new IParameter[0]).Should().Be(ResponseCode.ArgumentInvalid);
        }
    }
}
