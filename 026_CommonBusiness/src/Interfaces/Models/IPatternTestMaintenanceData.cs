/*
 * Pattern test maintenance record that has only a settable name and Guid.
 */
using System;

namespace Common.Business.Interfaces.Models
{
    public interface IPatternTestMaintenanceData
    {
        string Name { get; set; }
        Guid Guid { get; set; }
    }
}
