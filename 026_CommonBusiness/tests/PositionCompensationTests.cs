/*
 * Checks that the start-up backup of the R-axis position compensation tables leaves the board
 * alone when the database holds empty tables and the board holds a short table. Tables builds the
 * JSON request shape that both sides use, with one table repeated in all four lookup fields.
 */
using System;
using System.Linq;
using Common.Business.Interfaces.Managers;
using Common.Business.Models;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Newtonsoft.Json.Linq;

namespace Common.Business.Tests
{
    [TestClass]
    public class PositionCompensationTests
    {
        private static string Tables(string table) =>
            new JObject
            {
                ["request"] = new JObject
                {
                    ["axis"] = "printhead_r",
                    ["base64"] = true,
                    ["positive_lookup_table_expected"] = table,
                    ["positive_lookup_table_actual"] = table,
                    ["negative_lookup_table_expected"] = table,
                    ["negative_lookup_table_actual"] = table
                }
            }.ToString();

        /// <summary>
        /// The board holds some compensation values (fewer than a full table) and the database
        /// none: the board keeps its values.
        /// </summary>
        [TestMethod]
        public void BackupOnStartUp_WhenDbTablesEmptyAndBoardTablesPartial_LeavesTheBoard()
        {
            var printer = new Mock<IPrinter>();
            var parameters = Mock.Of<IParameterManager>(p => p.GetRAxisPositionCompensationTables() == Tables(""));
            // Ten floats, 0 through 9, of four bytes each make a 40-byte table, which is then
            // base64 encoded.
            var board = Tables(Convert.ToBase64String(Enumerable.Range(0, 10).SelectMany(i => BitConverter.GetBytes((float)i)).ToArray()));

            new PositionCompensation(printer.Object, parameters, Mock.Of<IErrorHandler>(), true).BackupOnStartUp(board, Axis.R);

            // No table is written to the printer, for any axis.
            printer.Verify(p => p.SetPositionCompensationTables(It.IsAny<Axis>(), It.IsAny<string>()), Times.Never);
        }
    }
}
