/*
 * Read-only Single temperatures for the build and upper chambers.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IEnvironmentData
    {
        Single BuildChamberDegC { get; }
        Single UpperChamberDegC { get; }
    }
}
