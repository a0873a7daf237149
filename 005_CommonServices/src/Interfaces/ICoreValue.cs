/*
 * Named, described value whose units are given both as the Units enum and as an Int32.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface ICoreValue : IValueType
    {
        String Name { get; set; }
        String Description { get; set; }
        Units Units { get; set; }
        Int32 UnitsVal { get; set; }
    }
}
