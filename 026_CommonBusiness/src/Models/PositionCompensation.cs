/*
 * Moves the R and Z axis position compensation tables between the printer mainboard and the
 * parameter database. A table travels as JSON whose "request" object names the axis and holds four
 * lookup tables, positive and negative, expected and actual, each as base64-encoded 4-byte floats.
 * GetPositionCompensationTable clears Table and asks the printer. Once the reply is placed in
 * Table, AfterAxisCompensationTableReceived reads its axis and either stores it in the database
 * or, when built with backupOnStartUp, reconciles it with the stored copy. ConvertTablesForDisplay
 * turns the base64 fields into readable float lists.
 */
using System;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Hardware;
using Common.Business.Operations.Primitives;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;


namespace Common.Business.Models
{
    public class PositionCompensation : PrinterClientBase, IPositionCompensation
    {
        private readonly IPrinter _printer;
        private readonly IParameterManager _parameterManager;
        private readonly IErrorHandler _errorHandler;
        private readonly bool _backupOnStartUp;

        /// <summary>
        /// A full table holds 281 floats, which is 1124 bytes once the base64 text is decoded;
        /// HasFullTables checks each decoded table against this count.
        /// </summary>
        private const int PositionCompensationArraysSize = 281;

        /// <summary>
        /// Holds the latest table message as raw JSON; it is filled through this setter after a
        /// request and read by AfterAxisCompensationTableReceived.
        /// </summary>
        public string Table { get; set; }

        public PositionCompensation(IPrinter printer, IParameterManager parameterManager, IErrorHandler errorHandler, bool backupOnStartUp)
        {
            _printer = printer;
            _parameterManager = parameterManager;
            _errorHandler = errorHandler;
            _backupOnStartUp = backupOnStartUp;
        }

        /// <summary>
        /// Passes the JSON unchanged to the printer and returns its int result, which
        /// BackupOnStartUp hands back as its async id.
        /// </summary>
        public int SetPositionCompensationTables(Axis axis, string jsonAxisData)
        {
            return _printer.SetPositionCompensationTables(axis, jsonAxisData);
        }

        /// <summary>
        /// Only sends the request: the table is not returned here but arrives later through Table.
        /// </summary>
        public int GetPositionCompensationTable(Axis axis)
        {
            Logger.Log(LogLevel.Info, $"Get from MainBoard the {axis} Position Compensation Tables.");
            Table = ""; // clean table before requesting from mainboard, so the AfterAxisCompensationTableReceived() won't 'catch' it.  (otherwise, the tables message may arrive only later than when we exit Maintenance and come into miniGui to copmlete desktop reg list... 
            return _printer.GetPositionCompensationTables(axis);
        }

        /// <summary>
        /// Empty input comes back unchanged. Invalid JSON or a missing "request" object throws
        /// here, because only the decoding below sits inside the try block.
        /// </summary>
        public string ConvertTablesForDisplay(string tables)
        {
            if (string.IsNullOrEmpty(tables))
            {
                Logger.Log(LogLevel.Warn, "Requested compensation table to convert is null");
                return tables;
            }

            JObject table = JObject.Parse(tables);
            JToken request = table["request"];

            bool isBase64Encoded = (bool)request["base64"];
            // When base64 is false the tables are already readable and are left as they are;
            // otherwise each of the four fields is overwritten in place with its float list
            // string.
            if (isBase64Encoded)
            {
                try
                {
                    //save all 4 tables of incoming message
                    var positive_lookup_table_expected = Base64ToFloatString(request, "positive_lookup_table_expected");
                    request["positive_lookup_table_expected"] = positive_lookup_table_expected;

                    var positive_lookup_table_actual = Base64ToFloatString(request, "positive_lookup_table_actual");
                    request["positive_lookup_table_actual"] = positive_lookup_table_actual;

                    var negative_lookup_table_expected = Base64ToFloatString(request, "negative_lookup_table_expected");
                    request["negative_lookup_table_expected"] = negative_lookup_table_expected;

                    var negative_lookup_table_actual = Base64ToFloatString(request, "negative_lookup_table_actual");
                    request["negative_lookup_table_actual"] = negative_lookup_table_actual;
                }
                catch (Exception e)
                {
                    // Any decoding failure discards the whole message, and the empty string
                    // returned counts as empty in HasEmptyTables.
                    Logger.Log(LogLevel.Error,
                        "Error caught while processing Position compensation table message. Probably the data in the table is corrupted");
                    Logger.Log(e);
                    return "";
                }
            }

            // JObject.ToString writes indented JSON, so the text can differ from the input even
            // when nothing was decoded.
            return table.ToString();
        }

        /// <summary>
        /// Works on either form, raw base64 or display list, because it only checks text length. ""
        /// and "[]" count as empty, while any decoded list such as "[2.5,]" is longer than 2. One
        /// short table is enough to return true.
        /// </summary>
        public bool HasEmptyTables(string tablesJson)
        {
            if (string.IsNullOrEmpty(tablesJson))
                return true;

            var compTable = JsonConvert.DeserializeObject<JObject>(tablesJson);
            var request = compTable?["request"];

            // in case "request" doesn't exist, assuming the parameters are empty
            if (request == null)
                return true;

            //[].ToString() length is 2, so we assume if the string is smaller or equal 2 the there is no data.
            JToken positiveExp = request["positive_lookup_table_expected"];
            if (positiveExp.Value<string>().Length <= 2)
                return true;

            JToken positiveAct = request["positive_lookup_table_actual"];
            if (positiveAct.Value<string>().Length <= 2)
                return true;

            JToken negativeExp = request["negative_lookup_table_expected"];
            if (negativeExp.Value<string>().Length <= 2)
                return true;

            JToken negativeAct = request["negative_lookup_table_actual"];
            if (negativeAct.Value<string>().Length <= 2)
                return true;

            return false;
        }

        // Returns true only for a full set of mapping tables: every table must hold exactly 281 values.
        private bool HasFullTables(string tablesJson)
        {
            // Unlike HasEmptyTables, this decodes the fields, so it expects the raw base64 form;
            // display lists such as "[2.5,]" are not valid base64 and would throw.
            if (string.IsNullOrEmpty(tablesJson))
                return false;

            var compTable = JsonConvert.DeserializeObject<JObject>(tablesJson);
            var request = compTable?["request"];

            if (request == null)
                return false;

            float[] posExp = Base64ToFloatArray(request, "positive_lookup_table_expected");
            // For example, 1124 decoded bytes give 281 floats and pass, while 1120 bytes give 280
            // and fail; empty fields give zero floats.
            if (posExp.Length != PositionCompensationArraysSize)
                return false;

            float[] posAct = Base64ToFloatArray(request, "positive_lookup_table_actual");
            if (posAct.Length != PositionCompensationArraysSize)
                return false;

            float[] negExp = Base64ToFloatArray(request, "negative_lookup_table_expected");
            if (negExp.Length != PositionCompensationArraysSize)
                return false;

            float[] negAct = Base64ToFloatArray(request, "negative_lookup_table_actual");
            if (negAct.Length != PositionCompensationArraysSize)
                return false;

            return true;
        }

        /// <summary>
        /// This function converts the base64 string to a float string as a display only mechanism
        /// </summary>
        /// <param name="request"> The parsed JSON </param>
        /// <param name="table"> The table we want to retrieve </param>
        /// <returns></returns>
        private string Base64ToFloatString(JToken request, string table)
        {
            var b64 = (string)request[table];
           
            // Empty and "[]" fields map to "[]" without decoding, so tables that are already empty
            // stay readable by HasEmptyTables.
            if (b64 == "" || b64 == "[]")
            {
                return "[]";
            }

            string floatString = "[";

            var bytes = Convert.FromBase64String(b64);

            // Integer division drops any trailing bytes, so 10 bytes give 2 floats. BitConverter
            // reads each 4-byte group in the machine's byte order.
            var floatArray = new float[bytes.Length / 4];
            for (int i = 0; i < floatArray.Length; i++)
            {
                floatArray[i] = BitConverter.ToSingle(bytes, i * 4);
            }

            foreach (var f in floatArray)
            {
                // Each value gets one decimal place in the current culture and is followed by a
                // comma, the last one included. For example, 2.5 and 3 give "[2.5,3.0,]" with a
                // dot separator.
                floatString += f.ToString("0.0") + ",";
            }

            floatString += "]";
            return floatString;
        }

        /// <summary>
        /// Uses the same decoding as Base64ToFloatString but keeps the values so that HasFullTables
        /// can count them.
        /// </summary>
        private float[] Base64ToFloatArray(JToken request, string table)
        {
            var b64 = (string)request[table];
            if (b64 == "" || b64 == "[]")
            {
                return Array.Empty<float>();
            }

            var bytes = Convert.FromBase64String(b64);

            var floatArray = new float[bytes.Length / 4];
            for (int i = 0; i < floatArray.Length; i++)
            {
                floatArray[i] = BitConverter.ToSingle(bytes, i * 4);
            }
            return floatArray;
        }

        private void SetAxisCompensationTableInDb(string table, Axis? axis)
        {
            // An empty table or a null axis stores nothing. Only R and Z have database slots, and
            // any other axis falls through the default case.
            if (string.IsNullOrEmpty(table) || axis == null)
            {
                return;
            }

            Logger.Log(LogLevel.Info, $"set new {axis} Position Compensation Tables in DB from MainBoard.");
            switch (axis)
            {
                case Axis.R:
                    _parameterManager.SetRAxisPostionCompensationTables(table);
                    break;
                case Axis.Z:
                    _parameterManager.SetZAxisPostionCompensationTables(table);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the stored raw JSON for R or Z; a null axis or any other axis returns null.
        /// </summary>
        public string GetDbPositionCompensationTable(Axis? axis)
        {
            if (axis == null)
            {
                return null;
            }

            string dbTable = null;
            Logger.Log(LogLevel.Info, $"Get from DB the {axis} Position Compensation Tables.");
            switch (axis)
            {
                case Axis.R:
                    dbTable = _parameterManager.GetRAxisPositionCompensationTables();
                    break;
                case Axis.Z:
                    dbTable = _parameterManager.GetZAxisPositionCompensationTables();
                    break;
                default:
                    break;
            }

            return dbTable;
        }

        /// <summary>
        /// Uses the Table set after the latest request. An empty or unrecognized message gives a
        /// null axis, which both branches treat as nothing to do.
        /// </summary>
        public int AfterAxisCompensationTableReceived()
        {
            int asyncId;

            try
            {
                var axis = GetAxisFromTableMessage(Table);

                if (_backupOnStartUp)
                {
                    asyncId = BackupOnStartUp(Table, axis);
                }
                else
                {
                    SetAxisCompensationTableInDb(Table, axis);

                    asyncId = AsyncPrimitive.AsyncIdForSyncCmd;
                }

            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Error caught while processing Position compensation table message");
                Logger.Log(e);
                asyncId = AsyncPrimitive.AsyncIdForSyncCmd;
            }

            return asyncId;
        }

        /// <summary>
        /// Backup for calibration tables on startup.
        /// In case both main-board and DB calibration tables are empty log error and raise alert.
        /// In case one is empty equalize it with the other one.
        /// </summary>
        /// <param name="mainBoardTable"></param>
        /// <param name="axis"></param>
        /// <returns></returns>
        public int BackupOnStartUp(string mainBoardTable, Axis? axis)
        {
            // Decision order: if both copies are empty, an alert is raised. A full database copy
            // is pushed to a mainboard that is not full, and a full mainboard copy fills a
            // database that is not full. Otherwise, any database data that differs as text is
            // pushed to the mainboard.
            if (axis == null)
            {
                Logger.Log(LogLevel.Warn,
                    $"Received null axis for Position-Compensation Table. Skipped backup.");
                return AsyncPrimitive.AsyncIdForSyncCmd;
            }

            // The database copy is raw base64, so it is converted to display form before the empty
            // check but decoded directly for the full check.
            var dbTable = GetDbPositionCompensationTable(axis);

            var mainBoardEmpty = HasEmptyTables(mainBoardTable);
            var mainBoardFull = HasFullTables(mainBoardTable);

            var dbEmpty = HasEmptyTables(ConvertTablesForDisplay(dbTable));
            var dbFull = HasFullTables(dbTable);

            if (mainBoardEmpty && dbEmpty)
            {
                Logger.Log(LogLevel.Warn,
                    $"Both MainBoard and DB Position Compensation Tables of {axis} are empty.");
                // Nothing is copied in this case; the error handler receives the
                // BothLutMappingsAreEmpty code.
                _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.BothLutMappingsAreEmpty.Code));

                return AsyncPrimitive.AsyncIdForSyncCmd;
            }

            // if DB has full tables, and the mainboard tables are either empty or not full
            if (dbFull && (mainBoardEmpty || !mainBoardFull))
            {
                Logger.Log(LogLevel.Info,
                    $"MainBoard Position Compensation Table of {axis} is empty. Updating MainBoard from DB.");
                return SetPositionCompensationTables(axis.Value, dbTable);
            }

            if (mainBoardFull && (dbEmpty || !dbFull))
            {
                Logger.Log(LogLevel.Info, $"DB Position Compensation Table of {axis} is empty. Updating DB from MainBoard.");
                // Writes the mainboard's raw JSON to the database; an axis other than R or Z
                // matches no case.
                switch (axis)
                {
                    case Axis.R:
                        _parameterManager.SetRAxisPostionCompensationTables(mainBoardTable);
                        break;
                    case Axis.Z:
                        _parameterManager.SetZAxisPostionCompensationTables(mainBoardTable);
                        break;
                }
                return AsyncPrimitive.AsyncIdForSyncCmd;
            }

            // Reached, for example, when both copies are full but their JSON text differs by even
            // a space; the database copy then overwrites the mainboard.
            if(!dbEmpty && mainBoardTable != dbTable)
            {
                Logger.Log(LogLevel.Info,
                    $"MainBoard & DB Position Compensation Tables of {axis} are different. Updating MainBoard from DB.");
                return SetPositionCompensationTables(axis.Value, dbTable);
            }
            Logger.Log(LogLevel.Info, $"MainBoard & DB Position Compensation Tables of {axis} are full and identical. No need to update.");
            return AsyncPrimitive.AsyncIdForSyncCmd;
        }

        /// <summary>
        /// "printhead_r" maps to R and "platter_z" to Z. Empty input, a missing request or axis
        /// field, or any other string gives null.
        /// </summary>
        public Axis? GetAxisFromTableMessage(string tablesJson) 
        {
            if (string.IsNullOrEmpty(tablesJson))
                return null;

            var compTable = JsonConvert.DeserializeObject<JObject>(tablesJson);
            string axisString = compTable?["request"]?["axis"]?.Value<string>();
            
            switch (axisString)
            {
                case "printhead_r":
                    return Axis.R;
                case "platter_z":
                    return Axis.Z;
                default:
                   return null;
            }

       
        }
    }   
}
