/*
 * Maintenance data item holding one integer block status. It can be built empty, from a value, or
 * from the Status field in JSON.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class BlockStatusData : MaintenanceDataBase, IBlockStatusData
    {
        public BlockStatusData()
        {
        }

        public BlockStatusData(int status)
        {
            Status = status;
        }

        public BlockStatusData(string json)
        {
            // JSON.NET builds the temporary object through the public parameterless constructor,
            // so this constructor is not re-entered.
            var deserialized = JsonConvert.DeserializeObject<BlockStatusData>(json);
            Status = deserialized.Status;
        }

        public int Status
        {
            get; set;
        }
    }
}
