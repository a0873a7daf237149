/*
 * Operation configuration for the WiperCalibration primitive with a calibration stage and an
 * integer value. It inherits the base validity check and migration list.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;

public sealed class WiperCalibrationConfiguration : OperationConfiguration, IWiperCalibrationConfiguration
{
    private static readonly Version Version = new(1, 0);

    /// <summary>
    /// Only sets the primitive; WiperCalibrationStage and Value keep their type defaults, and the
    /// alias is the primitive's name.
    /// </summary>
    public WiperCalibrationConfiguration()
        : base(Version, OperationPrimitive.WiperCalibration.ToString(), 1, -1)
    {
        Primitive = OperationPrimitive.WiperCalibration;
    }

    /// <summary>
    /// No range check applies to value; IsValid only tests the index.
    /// </summary>
    public WiperCalibrationConfiguration(string alias, int index, int nextOperationIndex, WiperCalibrationStage stage, int value)
        : base(Version, alias, index, nextOperationIndex)
    {
        Primitive = OperationPrimitive.WiperCalibration;
        WiperCalibrationStage = stage;
        Value = value;
    }

    public WiperCalibrationStage WiperCalibrationStage { get; set; }
    public int Value { get; set; }
}
