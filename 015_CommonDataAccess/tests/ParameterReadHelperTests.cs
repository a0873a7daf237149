/*
 * Tests ParameterReadHelper against a SQLite file that the test builds itself and against drop
 * weight arrays held in memory.
 */
using System.IO;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.Data.Sqlite;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.DataAccess.Tests
{
    [TestClass]
    public class ParameterReadHelperTests
    {
        [TestMethod]
        public void ValuesAndRowsAreReadFromTheDatabase()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The table is created and filled inside a using block, so this connection is closed
            // before the helper opens the file on its own.
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE Parameters (Name TEXT, Value TEXT, Description TEXT);" +
                                      "INSERT INTO Parameters VALUES ('NumHeads', '8', 'heads'), ('MachineModel', 'J', 'model');";
                command.ExecuteNonQuery();
            }
            var errorHandler = new Mock<IErrorHandler>();

            // A name that is found returns its Value column as text; a missing name returns an
            // empty string and raises exactly one error through the handler, with a null sender.
            ParameterReadHelper.ReadParameterValueFromDb(new DbQueryInfo(path, "Parameters", "Name", "Value", "NumHeads", true), errorHandler.Object).Should().Be("8");
            ParameterReadHelper.ReadParameterValueFromDb(new DbQueryInfo(path, "Parameters", "Name", "Value", "Missing", true), errorHandler.Object).Should().BeEmpty();
            errorHandler.Verify(h => h.OnError(null, It.IsAny<Common.Services.ErrorEventArgs>()), Times.Once);

            // Both rows come back with the two requested columns in the order asked for, and the
            // MachineModel row is first.
            var rows = ParameterReadHelper.ReadAllRowsFromDb(path, "Parameters", new[] { "Name", "Description" }, 1);
            rows.Should().HaveCount(2);
            rows[0].Should().Equal("MachineModel", "model");
            File.Delete(path);
        }

        [TestMethod]
        public void NanogramDropWeightsThatAreNotPositiveGetTheDefault()
        {
            var dropWeights = new[] { 30f, 0f, -1f };
            // 30 counts as a nanogram weight while 3e-8 does not.
            ParameterReadHelper.DropWeightIsInNanoGram(dropWeights).Should().BeTrue();
            ParameterReadHelper.DropWeightIsInNanoGram(new[] { 3e-8f }).Should().BeFalse();

            ParameterReadHelper.TestAndSetDropWeight(dropWeights);

            // Only the zero and the negative entries are replaced, each by 35; the positive 30 is
            // kept.
            dropWeights.Should().Equal(30f, 35f, 35f);
        }
    }
}
