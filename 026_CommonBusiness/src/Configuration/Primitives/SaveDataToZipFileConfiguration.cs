/*
 * Marks an operation step that saves data to a zip file. It has no settings of its own, so the
 * primitive, version 1.0 and OperationConfiguration's alias and indexes are all it carries.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class SaveDataToZipFileConfiguration : OperationConfiguration, ISaveDataToZipFileConfiguration
    {
        private static readonly Version Version = new (1, 0);

        public SaveDataToZipFileConfiguration() : base(Version, OperationPrimitive.SaveDataToZipFile.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.SaveDataToZipFile;
        }

        /// <summary>
        /// Sets the same primitive as the parameterless form, but with the caller's alias and
        /// indexes.
        /// </summary>
        public SaveDataToZipFileConfiguration(string alias, int index, int nextOperationIndex) : base(Version, alias,
            index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.SaveDataToZipFile;
        }
    }
}
