/*
 * Persists the virtual-channel layout as a flat table of VirtualChannelsDefinition rows forming a
 * three-level tree: root rows are virtual channels, their children are printing-together groups,
 * and the grandchildren hold physical channel ids in NodeId. The writers clear the whole table and
 * rebuild it in one transaction, either from IVirtualChannelData or from caller-built rows, and
 * the reader walks the parent links back into objects. Other members copy Solvato4KG settings onto
 * same-named parameters and zero the load-cell offset parameters. Each public method catches every
 * exception, logs it through HandleDatabaseException and reports failure only through its return
 * value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Parameters;
using Common.DataAccess.TemporaryNewParameters;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Microsoft.EntityFrameworkCore;
using Jaldetia.Common.Utilities.Logging;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository : RepositoryBase, IParameterRepository, IParameterDomination, IParameterDominationAccess, IPositionCompensation, IMaintenanceDataRepository
    {
        /// <summary>
        /// Static, so all ParameterRepository instances in the process share it; the methods here
        /// that open a context hold it for that context's whole life, so their reads and writes
        /// never interleave.
        /// </summary>
        private static readonly object DbReadWriteLock = new object();

        #region Virtual Channels

        /// <summary>
        /// Get all the virtual channels definitions same as in Dd file
        /// </summary>
        /// <returns></returns>
        public IVirtualChannelData[] GetVirtualChannelsDefinitions()
        {
            var virtualChannelsData = new List<IVirtualChannelData>();

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var parameterDbContext = new ParameterDbContext())
                    {
                        // Reads the whole table once; every later Where runs in memory over this
                        // list, so one query serves the entire tree.
                        var virtualChannelsDefinitions = new List<VirtualChannelsDefinition>(parameterDbContext.VirtualChannelsDefinitions.ToList());
                        // Roots are rows without a parent, taken in NodeId order; because the
                        // typed writer gives roots ascending ids in input order, that order
                        // survives a round trip.
                        var virtualChannelsNodes = virtualChannelsDefinitions.Where(node => node.ParentNodeId == null)
                                                                             .OrderBy(node => node.NodeId);
                        var virtualChannelNumber = 0;
                        foreach (var virtualChannelNode in virtualChannelsNodes)
                        {
                            // VirtualChannelId is the root's position, not its stored NodeId:
                            // roots with NodeIds 4 and 6 become channels 0 and 1.
                            var virtualChannelData = new VirtualChannelData { VirtualChannelId = virtualChannelNumber++ };

                            var printingTogetherGroupsList = new List<IPrintingTogetherGroup>();
                            // Groups are the root's direct children, kept in the order the table
                            // was read; NodeType is never consulted, only the parent links.
                            var printingTogetherGroupsNodes = virtualChannelsDefinitions.Where(node => node.ParentNodeId == virtualChannelNode.NodeId);
                            foreach (var printingTogetherGroupOfVirtualChannelNode in printingTogetherGroupsNodes)
                            {
                                var physicalChannelsList = new List<uint>();
                                // A group's children supply the physical channel ids through their
                                // NodeId, cast to uint.
                                var physicalChannelsNodes = virtualChannelsDefinitions.Where(node => node.ParentNodeId == printingTogetherGroupOfVirtualChannelNode.NodeId)
                                                                                      .Select(node => (uint)node.NodeId);
                                if (physicalChannelsNodes.Any())
                                {
                                    physicalChannelsList.AddRange(physicalChannelsNodes);
                                }

                                // A group with no children still appears, with an empty channel
                                // array.
                                printingTogetherGroupsList.Add(new PrintingTogetherGroup(physicalChannelsList.ToArray()));
                            }

                            virtualChannelData.PrintingTogetherGroups = printingTogetherGroupsList.ToArray();
                            virtualChannelsData.Add(virtualChannelData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown: the returned array holds the virtual channels completed
                // before the exception, or is empty if the read itself failed.
                HandleDatabaseException(ex);
            }

            return virtualChannelsData.ToArray();
        }

        /// <summary>
        /// Replaces the stored layout with the given one; ids for virtual-channel and group rows
        /// are generated, while physical rows reuse the channel ids.
        /// </summary>
        public ResponseCode SetVirtualChannelsDefinitions(IVirtualChannelData[] virtualChannelsData)
        {
            // Becomes Success only after the commit, so any exception before it returns
            // DatabaseError.
            var responseStatus = ResponseCode.DatabaseError;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var parameterDbContext = new ParameterDbContext())
                    using (var transaction = parameterDbContext.Database.BeginTransaction())
                    {
                        // The raw delete runs immediately, outside the change tracker, but inside
                        // the same transaction as the later SaveChanges. If the save fails, the
                        // delete is rolled back.
                        parameterDbContext.Database.ExecuteSqlRaw("delete from VirtualChannelsDefinitions");

                        // Generated ids start at the total number of physical channels over all
                        // groups, with a null group or channel list counting as 0. Example: two
                        // virtual channels with one group each, holding channels {0,1} and {2,3},
                        // start at 4. The first virtual channel gets 4 and its group 5; the second
                        // gets 6 and its group 7. This keeps them apart from physical ids that run
                        // from 0 to the count minus 1.
                        var nodeId = virtualChannelsData.Sum(virtualChannelData => virtualChannelData.PrintingTogetherGroups.Sum(group => group?.Channels?.Count() ?? 0));

                        foreach (var virtualChannelData in virtualChannelsData)
                        {
                            // Roots get ascending ids in input order, which lets the reader's
                            // OrderBy return the same channel order.
                            var virtualChannelEntity = new VirtualChannelsDefinition()
                            {
                                NodeId       = nodeId++,
                                ParentNodeId = null,
                                NodeType     = "VirtualChannel",
                            };
                            parameterDbContext.VirtualChannelsDefinitions.Add(virtualChannelEntity);

                            foreach (var printingTogetherGroup in virtualChannelData.PrintingTogetherGroups)
                            {
                                // The parent link uses the id assigned just above, so it is known
                                // before anything is saved.
                                var printingTogetherGroupEntity = new VirtualChannelsDefinition
                                {
                                    NodeId       = nodeId++,
                                    ParentNodeId = virtualChannelEntity.NodeId,
                                    NodeType     = "Group",
                                };
                                parameterDbContext.VirtualChannelsDefinitions.Add(printingTogetherGroupEntity);

                                foreach (var physicalChannelId in printingTogetherGroup?.Channels)
                                {
                                    // The channel id itself becomes NodeId, which is where the
                                    // reader takes it from.
                                    var printingTogetherEntity = new VirtualChannelsDefinition
                                    {
                                        NodeId       = physicalChannelId,
                                        ParentNodeId = printingTogetherGroupEntity.NodeId,
                                        NodeType     = "PhysicalChannel",
                                    };
                                    parameterDbContext.VirtualChannelsDefinitions.Add(printingTogetherEntity);
                                }
                            }
                        }

                        // Inserts the new rows; the commit after it makes the delete and the
                        // inserts visible together, and a throw in either step skips the commit.
                        SaveChanges(parameterDbContext);
                        transaction.Commit();
                        responseStatus = ResponseCode.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return responseStatus;
        }

        /// <summary>
        /// Empties the table with no explicit transaction, so the delete takes effect at once and
        /// leaves no layout.
        /// </summary>
        public ResponseCode ClearVirtualChannelsDefinitionsTable()
        {
            var responseStatus = ResponseCode.DatabaseError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var parameterDbContext = new ParameterDbContext())
                    {
                        parameterDbContext.Database.ExecuteSqlRaw("delete from VirtualChannelsDefinitions");
                        responseStatus = ResponseCode.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return responseStatus;
        }

        /// <summary>
        /// Stores the rows exactly as given, ids and parent links included, after clearing the
        /// table in the same transaction. Because the reader follows only ParentNodeId, the rows
        /// must form the roots, groups and physical channels shape to read back. An empty list
        /// leaves the table empty.
        /// </summary>
        public ResponseCode SaveBulkVirtualChannelsDefinitionsTable(List<VirtualChannelsDefinition> virtualChannelsDefinitionsTable)
        {
            var responseStatus = ResponseCode.DatabaseError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var parameterDbContext = new ParameterDbContext())
                    using (var transaction = parameterDbContext.Database.BeginTransaction())
                    {
                        parameterDbContext.Database.ExecuteSqlRaw("delete from VirtualChannelsDefinitions");
                        parameterDbContext.VirtualChannelsDefinitions.AddRange(virtualChannelsDefinitionsTable);
                        SaveChanges(parameterDbContext);
                        transaction.Commit();
                        responseStatus = ResponseCode.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return responseStatus;
        }

        #endregion

        #region UpgradeSolvato4KGParameters

        /// <summary>
        /// Overwrites value, default and limits of parameters from the Solvato4KGConfigurations
        /// table.
        /// </summary>
        public ResponseCode UpdateDifferentMachinesTypeParametersAfterUpgrade()
        {
            var responseStatus = ResponseCode.DatabaseError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var parameterDbContext = new ParameterDbContext())
                    {
                        // Every row of Solvato4KGConfigurations is applied to the Parameters row
                        // with the same Name.
                        var solvato4KGConfigurationsList = parameterDbContext.Solvato4KGConfigurations.ToList();

                        Logger.Log(LogLevel.Information, "Special case update parameters from Solvato4KGConfigurations table when upgrade from different machine types.");

                        foreach (var _parameter in solvato4KGConfigurationsList)
                        {
                            // Takes the first Parameters row with that Name.
                            var parameter = parameterDbContext.Parameters.FirstOrDefault(i => i.Name == _parameter.Name);
                           
                            // Rows whose Name contains ExpectedMaterialCh keep their current
                            // Value; default, minimum and maximum are replaced for every row.
                            if (!_parameter.Name.Contains("ExpectedMaterialCh"))
                            {
                                Logger.Log(LogLevel.Information, $" Parameter {_parameter.Name} with Value {parameter.Value} updated with the new Value {_parameter.Value} ");
                                parameter.Value = _parameter.Value;
                            }

                            Logger.Log(LogLevel.Information, $" Parameter {_parameter.Name} with DefaultValue {parameter.DefaultValue} updated with the new DefaultValue {_parameter.DefaultValue} ");
                            // Each field is logged with its old and new value before it is
                            // overwritten.
                            parameter.DefaultValue = _parameter.DefaultValue;

                            Logger.Log(LogLevel.Information, $" Parameter {_parameter.Name} with MinValue {parameter.MinValue} updated with the new MinValue {_parameter.MinValue} ");
                            parameter.MinValue = _parameter.MinValue;

                            Logger.Log(LogLevel.Information, $" Parameter {_parameter.Name} with MaxValue {parameter.MaxValue} updated with the new MaxValue {_parameter.MaxValue} ");
                            parameter.MaxValue = _parameter.MaxValue;
                        }

                        // There is one save after the loop, so a throw inside the loop writes
                        // nothing.
                        SaveChanges(parameterDbContext);
                    }
                }
                
                responseStatus = ResponseCode.Success;
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return responseStatus;
        }

        #endregion

        #region LoadCellOffset

        /// <summary>
        /// Sets 13 float and 13 integer load-cell and temperature-offset parameters to 0, one at a
        /// time through GetParameter and SetParameter, floats first.
        /// </summary>
        public ResponseCode ResetLoadCellParameters()
        {
            var responseStatus = ResponseCode.DatabaseError;

            try
            {
                //Float
                var floatIds = new[]
                {
                    ParameterIDs.LoadCellCh0OffsetFunctionConstant0, ParameterIDs.LoadCellCh0OffsetFunctionConstant1,
                    ParameterIDs.LoadCellCh1OffsetFunctionConstant0, ParameterIDs.LoadCellCh1OffsetFunctionConstant1,
                    ParameterIDs.LoadCellCh2OffsetFunctionConstant0, ParameterIDs.LoadCellCh2OffsetFunctionConstant1,
                    ParameterIDs.LoadCellCh3OffsetFunctionConstant0, ParameterIDs.LoadCellCh3OffsetFunctionConstant1,
                    ParameterIDs.LoadCellCh4OffsetFunctionConstant0, ParameterIDs.LoadCellCh4OffsetFunctionConstant1,
                    ParameterIDs.LoadCellCh5OffsetFunctionConstant0, ParameterIDs.LoadCellCh5OffsetFunctionConstant1,
                    ParameterIDs.ChannelsTemperatureOffsetDelta,
                };

                //Integer
                var integerIds = new[]
                {
                    ParameterIDs.LoadCellCh0OffsetFunctionIterations, ParameterIDs.LoadCellCh1OffsetFunctionIterations, ParameterIDs.LoadCellCh2OffsetFunctionIterations, ParameterIDs.LoadCellCh3OffsetFunctionIterations, ParameterIDs.LoadCellCh4OffsetFunctionIterations, ParameterIDs.LoadCellCh5OffsetFunctionIterations,
                    ParameterIDs.LoadCellCh0OffsetFunctionDepth, ParameterIDs.LoadCellCh1OffsetFunctionDepth, ParameterIDs.LoadCellCh2OffsetFunctionDepth, ParameterIDs.LoadCellCh3OffsetFunctionDepth, ParameterIDs.LoadCellCh4OffsetFunctionDepth, ParameterIDs.LoadCellCh5OffsetFunctionDepth,
                    ParameterIDs.ExpectedStaticOffsetChamberTemperatureTableSize,
                };

                //Float
                for (int i = 0; i < floatIds.Length; i++)
                {
                    // Each id is read, zeroed and written back before the next; an exception stops
                    // the loop with earlier ids already passed to SetParameter, and the method
                    // returns DatabaseError.
                    var floatIdToReset = (GetParameter(floatIds[i], false) as IFloatParameter);
                    floatIdToReset.Value = 0;
                    SetParameter(floatIdToReset, true);
                    Logger.Log(LogLevel.Information, $" Parameter {floatIds[i]}  reseted to 0 ");
                }

                //Integer
                for (int i = 0; i < integerIds.Length; i++)
                {
                    // Runs the same read, zero and write sequence for the integer ids, only after
                    // all float ids succeeded.
                    var integerIdToReset = (GetParameter(integerIds[i], false) as IIntegerParameter);
                    integerIdToReset.Value = 0;
                    SetParameter(integerIdToReset, true);
                    Logger.Log(LogLevel.Information, $" Parameter {integerIds[i]}  reseted to 0 ");
                }

                responseStatus = ResponseCode.Success;
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return responseStatus;
        }


        #endregion

        #region Helper Classes

        /// <summary>
        /// Immutable holder of a table name with optional column and value lists, which are null
        /// when not supplied.
        /// </summary>
        private class CacheQuery
        {
            public CacheQuery(string tableName, IList<string> columns = null, IList<string> values = null)
            {
                TableName = tableName;
                Columns   = columns;
                Values    = values;
            }

            public string TableName { get; }
            public IList<string> Columns { get; }
            public IList<string> Values { get; }
        }

        #endregion

    }
}
