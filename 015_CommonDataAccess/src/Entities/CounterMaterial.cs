/*
 * Pairs a counter name with a material id and a threshold. CounterName starts empty, not null.
 */
using Jaldetia.Common.Utilities;

namespace Common.DataAccess.Entities
{
    public class CounterMaterial : Entity
    {
        public string CounterName { get; set; } = string.Empty;

        public int MaterialId { get; set; }

        public int Threshold { get; set; }
    }
}
