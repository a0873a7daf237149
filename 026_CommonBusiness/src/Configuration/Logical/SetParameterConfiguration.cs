/*
 * Configures a set-parameter prompt that holds a list of seven-field parameter tuples, a mode, a
 * firmware-counter flag and a cache-bypass flag. The validity check requires only a non-null list.
 * Two migration steps rebuild the list and reset the newer tuple fields to false.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public sealed class SetParameterConfiguration : PromptUserConfiguration, ISetParameterConfiguration
    {
        private static readonly Version Version = new Version(1, 3);

        /// <summary>
        /// ParameterList stays null and Mode keeps its default, so IsValid is false until a list is
        /// set.
        /// </summary>
        public SetParameterConfiguration()
            : base(Version, OperationPrimitive.SetParameter.ToString())
        {
            this.Primitive = OperationPrimitive.SetParameter;
            this.RequiredAction = UserAction.SetParameter;
            this.IsSetFwCounters = false;
            this.BypassCache = false;
        }

        public SetParameterConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            IList<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>> parameterList,
            SetParameterMode mode,
            bool isSetFwCounters,
            bool bypassCache)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.SetParameter;
            this.ParameterList = parameterList;
            this.Mode = mode;
            this.RequiredAction = UserAction.SetParameter;
            this.IsSetFwCounters = isSetFwCounters;
            this.BypassCache = bypassCache;
        }

        /// <summary>
        /// An empty list passes, so the step may set no parameters.
        /// </summary>
        public override bool IsValid => this.Index > 0 && this.NextOperationIndex >= -1 && this.Index != this.NextOperationIndex && this.ParameterList != null;

        public IList<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>> ParameterList { get; set; }

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => {}),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () => {}),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), () =>
                {
                    // Tuples cannot be changed in place, so each entry is rebuilt with Item6 and
                    // Item7 set to false. For example, (id, true, false, true, 5, true, true)
                    // becomes (id, true, false, true, 5, false, false). A null list makes the loop
                    // throw.
                    var oldParameterlist = this.ParameterList;
                    this.ParameterList = new List<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>>();
                    foreach (var parameterItem in oldParameterlist)
                    {
                        this.ParameterList.Add(new Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>(
                            parameterItem.Item1,
                            parameterItem.Item2,
                            parameterItem.Item3,
                            parameterItem.Item4,
                            parameterItem.Item5,
                            false,
                            false));
                    }

                    // Records upgraded from 1.1 are switched to configuring parameters one by one.
                    this.Mode = SetParameterMode.ConfigureParameterOneByOne;
                }),
                new ConfigMigration(new Version(1, 2), new Version(1, 3), () =>
                {
                    // Same rebuild as the step before, but Item6 is kept and only Item7 is reset
                    // to false.
                    var oldParameterlist = this.ParameterList;
                    this.ParameterList = new List<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>>();
                    foreach (var parameterItem in oldParameterlist)
                    {
                        this.ParameterList.Add(new Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>(
                            parameterItem.Item1,
                            parameterItem.Item2,
                            parameterItem.Item3,
                            parameterItem.Item4,
                            parameterItem.Item5,
                            parameterItem.Item6,
                            false));
                    }
                })
            };
        }

        public SetParameterMode Mode { get; set; }

        public bool IsSetFwCounters { get; set; }

        public bool BypassCache { get; set; }
    }
}
