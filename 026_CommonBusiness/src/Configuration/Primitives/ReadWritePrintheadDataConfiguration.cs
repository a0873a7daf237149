/*
 * Holds the settings for a step that can read or write printhead data and can save printhead
 * serial numbers to the database, each behind its own flag. The settings version is 1.1, and
 * GetMigrations supplies the chain of version steps that leads up to it.
 */
using System;
using System.Collections.Generic;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public class ReadWritePrintheadDataConfiguration : OperationConfiguration, IReadWritePrintheadDataConfiguration
    {
        private static readonly Version Version = new (1, 1);

        /// <summary>
        /// All three flags start false, so the default asks for no read, no write and no save.
        /// </summary>
        public ReadWritePrintheadDataConfiguration() : base(Version, OperationPrimitive.ReadWritePrintheadData.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.ReadWritePrintheadData;
            ReadPrinthead = false;
            WritePrinthead = false;
            SavePrintheadSerialNumbersToDB = false;
        }

        public ReadWritePrintheadDataConfiguration(bool readPrinthead, bool writePrinthead, bool savePrintheadSerialNumbersToDB,
            string alias, int index, int nextOperationIndex) : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.ReadWritePrintheadData;
            ReadPrinthead = readPrinthead;
            WritePrinthead = writePrinthead;
            SavePrintheadSerialNumbersToDB = savePrintheadSerialNumbersToDB;
        }

        public bool ReadPrinthead { get; set; }

        public bool WritePrinthead { get; set; }

        public bool SavePrintheadSerialNumbersToDB { get; set; }

        /// <summary>
        /// There are two steps, 0.0 to 1.0 and then 1.0 to 1.1, and the last one ends at the
        /// Version field's 1.1. Both actions have empty bodies, so neither step changes any
        /// property of this object.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[] {
                new ConfigMigration(new Version(0, 0), new Version(1, 0),
                    () => {}),

                new ConfigMigration(new Version(1, 0), new Version(1, 1),
                    () =>
                    {
                    }),
            };
        }
    }
}
