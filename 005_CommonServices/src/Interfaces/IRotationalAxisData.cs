using System;

namespace Common.Services.Interfaces
{
    /// <summary>State of a rotational axis.</summary>
    public interface IRotationalAxisData : IAxisData
    {
        Single RotationSpeed { get; }
    }
}
