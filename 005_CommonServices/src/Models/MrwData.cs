/*
 * A settable holder for two material ids, a travel count and two flags, exposed through IMrwData.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class MrwData : IMrwData
    {
        public int MaterialToId { get; set; }
        public int MaterialFromId { get; set; }
        public int TravelCount { get; set; }
        public bool CanShareHead { get; set; }
        public bool IsHowNeeded { get; set; }
    }
}
