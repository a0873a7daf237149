/*
 * Stores one pattern test result as a single integer, set directly or read from JSON.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class PatternTestData : MaintenanceDataBase,  IPatternTestData
    {
        public PatternTestData() { }

        public PatternTestData(int data)
        {
            MissingNozzlesAndMissmatchMaterials = data; 
        }

        /// <summary>
        /// Only MissingNozzlesAndMissmatchMaterials is copied from the temporary deserialized
        /// instance; any other JSON fields are ignored.
        /// </summary>
        public PatternTestData(string json)
        {
            PatternTestData task = JsonConvert.DeserializeObject<PatternTestData>(json);
            MissingNozzlesAndMissmatchMaterials = task.MissingNozzlesAndMissmatchMaterials;
        }

        public int MissingNozzlesAndMissmatchMaterials { get; set; }
    }
}
