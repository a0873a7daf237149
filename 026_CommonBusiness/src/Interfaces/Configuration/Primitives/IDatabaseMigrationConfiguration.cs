/*
 * Declares how a database migration step moves data: whether it writes, which sequence primitive
 * supplies the data, its read and write types, and whether data must be obtained.
 */
using System;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the database migration primitive.
    /// </summary>
    public interface IDatabaseMigrationConfiguration : IPrimitiveConfiguration
    {
        bool Write { get; set; }
        string SourceSequencePrimitive { get; set; }
        Type ReadType { get; set; }
        Type WriteType { get; set; }
        bool MustGetData { get; set; }
    }
}
