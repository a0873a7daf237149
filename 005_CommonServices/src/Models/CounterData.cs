/*
 * Mutable counter settings that hold only an integer threshold, which defaults to zero.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class CounterData : ICounterData
    {
        public int Threshold { get; set; }
    }
}
