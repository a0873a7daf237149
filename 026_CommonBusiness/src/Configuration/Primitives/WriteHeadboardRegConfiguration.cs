/*
 * Operation configuration for the WriteHeadboardReg primitive at schema version 1.1, holding a
 * register address and a value. IsValid limits both to 16 bits, and the migration list adds a 1.0
 * to 1.1 step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives;

public sealed class WriteHeadboardRegConfiguration : OperationConfiguration, IWriteHeadboardRegConfiguration
{
    private static readonly Version Version = new(1, 1);

    public WriteHeadboardRegConfiguration()
        : base(Version, OperationPrimitive.WriteHeadboardReg.ToString(), 1, -1)
    {
        Primitive = OperationPrimitive.WriteHeadboardReg;
    }

    public WriteHeadboardRegConfiguration(string alias, int index, int nextIndex, uint address, uint value)
        : base(Version, alias, index, nextIndex)
    {
        Primitive = OperationPrimitive.WriteHeadboardReg;
        Address = address;
        Value = value;
    }

    public uint Address { get; set; }
    public uint Value { get; set; }

    /// <summary>
    /// Both must fit in 16 bits and the base index check must pass: Address 65535 with Index 1 is
    /// valid, Address 65536 is not.
    /// </summary>
    public override bool IsValid => Address <= ushort.MaxValue && Value <= ushort.MaxValue && base.IsValid;


    /// <summary>
    /// Replaces the inherited list; both steps have empty actions, so moving to 1.1 rewrites no
    /// field.
    /// </summary>
    protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
    {
        return new[]
        {
            new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            new VersionedConfiguration.ConfigMigration(new Version(1, 0), new Version(1, 1), () => { }),
        };
    }
}
