/*
 * Operation configuration for the WriteHeadboardDriverReg primitive, holding a register address
 * and a value as unsigned 32-bit numbers.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;

public sealed class WriteHeadboardDriverRegConfiguration : OperationConfiguration, IWriteHeadboardDriverRegConfiguration
{
    private static readonly Version Version = new(1, 0);

    /// <summary>
    /// Address and Value start at 0, and the alias is the primitive's name.
    /// </summary>
    public WriteHeadboardDriverRegConfiguration()
        : base(Version, OperationPrimitive.WriteHeadboardDriverReg.ToString(), 1, -1)
    {
        Primitive = OperationPrimitive.WriteHeadboardDriverReg;
    }

    public WriteHeadboardDriverRegConfiguration(string alias, int index, int nextIndex, uint address, uint value)
        : base(Version, alias, index, nextIndex)
    {
        Primitive = OperationPrimitive.WriteHeadboardDriverReg;
        Address = address;
        Value = value;
    }

    /// <summary>
    /// Unlike WriteHeadboardRegConfiguration, there is no IsValid override limiting Address or
    /// Value, so only Index &gt; 0 is checked.
    /// </summary>
    public uint Address { get; set; }
    public uint Value { get; set; }
}
