/*
 * A fully settable record that pairs a from-material id with a to-material id, plus a travel count
 * and two flags.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Material replacement data between two materials.</summary>
    public interface IMrwData
    {
        Int32 MaterialToId { get; set; }
        Int32 MaterialFromId { get; set; }
        Int32 TravelCount { get; set; }
        Boolean CanShareHead { get; set; }
        Boolean IsHowNeeded { get; set; }
    }
}
