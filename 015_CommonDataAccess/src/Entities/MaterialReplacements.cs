/*
 * Describes a change from MaterialFromId to MaterialToId, with three travel counts and the
 * CanShareHead and IsHowNeeded flags.
 */
using System.Diagnostics.CodeAnalysis;

namespace Common.DataAccess.Entities
{
    public class MaterialReplacements : Entity
    {
        public int MaterialToId { get; set; }
        public int MaterialFromId { get; set; }
        public int TravelCountSolvato { get; set; }
        public int TravelCountArbel { get; set; }
        public int TravelCountSolvato4KG { get; set; }
        public bool CanShareHead { get; set; }
        public bool IsHowNeeded { get; set; }
    }
}
