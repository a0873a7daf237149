/*
 * Shared state with two validity flags and two path strings. The constructor sets both flags to
 * false and both strings to empty before any operation writes them.
 */
using Common.Business.Interfaces.DataSharing;

namespace Common.Business.Operations.DataSharing
{
    public class DatabaseMigrationSharedData : IDatabaseMigrationSharedData
    {
        public DatabaseMigrationSharedData()
        {
            InputDBPathValid = false;
            InputDNCPathValid = false;
            DBPathValid = "";
            DNCPathValid = "";
        }

        public bool InputDBPathValid { get; set; }

        public bool InputDNCPathValid { get; set; }

        public string DBPathValid { get; set; }

        public string DNCPathValid { get; set; }
    }
}
