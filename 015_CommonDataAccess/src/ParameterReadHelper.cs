using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Microsoft.Data.Sqlite;

namespace Common.DataAccess
{
    /// <summary>
    /// Names one value of a database table: the row whose key column holds KeyValue, read from ValueColumn.
    /// </summary>
    public class DbQueryInfo
    {
        public DbQueryInfo(string dbPath, string tableName, string keyColumn, string valueColumn, string keyValue, bool readOnly)
        {
            DbPath = dbPath;
            TableName = tableName;
            KeyColumn = keyColumn;
            ValueColumn = valueColumn;
            KeyValue = keyValue;
            ReadOnly = readOnly;
        }

        public string DbPath { get; }
        public string TableName { get; }
        public string KeyColumn { get; }
        public string ValueColumn { get; }
        public string KeyValue { get; }
        public bool ReadOnly { get; }
    }

    /// <summary>
    /// Reads the parameter database directly, without the parameter manager.
    /// </summary>
    public static class ParameterReadHelper
    {
        /// <summary>
        /// Returns the value the query names, or an empty string (reported as a database error) when it cannot be read.
        /// </summary>
        public static string ReadParameterValueFromDb(DbQueryInfo query, IErrorHandler errorHandler)
        {
            try
            {
                using var connection = Open(query.DbPath, query.ReadOnly);
                using var command = connection.CreateCommand();
                command.CommandText = $"SELECT \"{query.ValueColumn}\" FROM \"{query.TableName}\" WHERE \"{query.KeyColumn}\" = @key";
                command.Parameters.AddWithValue("@key", query.KeyValue);
                var value = command.ExecuteScalar();
                if (value != null && value != DBNull.Value)
                {
                    return value.ToString();
                }

                Logger.Log(LogLevel.Error, $"No {query.KeyValue} in {query.TableName} of {query.DbPath}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Reading {query.KeyValue} from {query.DbPath} failed");
                Logger.Log(e);
            }

            errorHandler?.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DatabaseError.Code));
            return string.Empty;
        }

        /// <summary>
        /// Returns the given columns of every row of the table, ordered by the column at the 1-based position orderByColumn.
        /// </summary>
        public static List<object[]> ReadAllRowsFromDb(string dbPath, string tableName, string[] columns, int orderByColumn)
        {
            using var connection = Open(dbPath, true);
            using var command = connection.CreateCommand();
            command.CommandText = $"SELECT {string.Join(", ", columns.Select(c => $"\"{c}\""))} FROM \"{tableName}\" ORDER BY {orderByColumn}";
            using var reader = command.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[columns.Length];
                reader.GetValues(row);
                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// True when the drop weights are nanogram values (a drop weighs some tens of nanograms, so a gram value is far below 1).
        /// </summary>
        public static bool DropWeightIsInNanoGram(float[] dropWeights)
        {
            return dropWeights.Any(w => w >= 1);
        }

        /// <summary>
        /// Sets every drop weight that is not a positive number to the default drop weight.
        /// </summary>
        public static void TestAndSetDropWeight(float[] dropWeights)
        {
            for (var i = 0; i < dropWeights.Length; i++)
            {
                if (!(dropWeights[i] > 0))
                {
                    dropWeights[i] = DefaultDropWeight;
                }
            }
        }

        private const float DefaultDropWeight = 35.0f;

        private static SqliteConnection Open(string dbPath, bool readOnly)
        {
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dbPath, Mode = readOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWrite }.ToString());
            connection.Open();
            return connection;
        }
    }
}
