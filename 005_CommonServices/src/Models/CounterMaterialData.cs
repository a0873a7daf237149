using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// Links a material to a named counter and its counter data.
    /// </summary>
    public class CounterMaterialData : ICounterMaterialData
    {
        /// <summary>
        /// Counter material Id
        /// </summary>
        public int MaterialId { get; set; }

        /// <summary>
        /// Counter Name
        /// </summary>
        public string CounterName { get; set; }


        /// <summary>
        /// All the materials associated with this counter including MaterialId
        /// </summary>
        public Interfaces.ICounterData CounterData { get; set; }
    }
}
