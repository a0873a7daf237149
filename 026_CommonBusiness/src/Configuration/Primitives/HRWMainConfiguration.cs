/*
 * Configures the HRWMain primitive by recording which HRW stage it runs. Both constructors pass
 * version 1.0 to the base. The parameterless one starts at the Init stage, with the enum name as
 * alias, index 1 and next index -1.
 */
using System;
using System.Collections.Generic;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class HRWMainConfiguration : OperationConfiguration, IHRWMainConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public HRWMainConfiguration()
            : base(Version, OperationPrimitive.HRWMain.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.HRWMain;

            HrwStage = HRWStage.Init;
        }

        public HRWMainConfiguration(string alias, int index, int nextIndex, HRWStage hrwStage)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.HRWMain;

            HrwStage = hrwStage;
        }

        /// <summary>
        /// One step from 0.0 to 1.0, with an empty body, so no property is changed by it.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () =>
                {
                })
            };
        }

        /// <summary>
        /// Set in both constructors; neither constructor checks the value.
        /// </summary>
        public HRWStage HrwStage { get; set; }
    }
}
