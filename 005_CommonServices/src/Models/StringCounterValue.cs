/*
 * A counter value holding a string, passing ValueType.String to the CounterValue base so the value
 * kind always matches.
 */
using Common.Services.Interfaces;
using System;

namespace Common.Services.Models
{
    public class StringCounterValue : CounterValue, IStringCounterValue
    {
        public StringCounterValue(CounterIDs counterType, string value) : base(counterType, ValueType.String)
        {
            Value = value;
        }
        public string Value { get; set; }
    }
}
