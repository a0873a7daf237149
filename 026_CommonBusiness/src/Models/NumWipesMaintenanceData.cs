/*
 * Carries a wipe count as maintenance data and shows it as plain decimal text, so 12 displays as
 * "12".
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;


namespace Common.Business.Models
{
    public class NumWipesMaintenanceData : MaintenanceDataBase, INumWipesMaintenanceData
    {

        public NumWipesMaintenanceData()
        { }

        public NumWipesMaintenanceData(uint numWipes)
        {
            NumWipes = numWipes; 
        }

        /// <summary>
        /// Deserializes into a temporary instance, which Json.NET builds with the parameterless
        /// constructor, then copies only NumWipes.
        /// </summary>
        public NumWipesMaintenanceData(string json)
        {
            NumWipesMaintenanceData task =
                JsonConvert.DeserializeObject<NumWipesMaintenanceData>(json);
            NumWipes = task.NumWipes; 
        }

        public uint NumWipes { get; set; }

        public override string DisplayData => NumWipes.ToString(); 
    }
}
