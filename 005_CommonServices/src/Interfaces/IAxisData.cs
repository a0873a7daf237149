/*
 * Read-only enabled and moving flags for one axis.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IAxisData
    {
        Boolean Enabled { get; }
        Boolean Moving { get; }
    }

}
