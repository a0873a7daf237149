using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services.Interfaces.Errors;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Jaldetia.Common.Utilities.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

namespace Common.DataAccess.Repositories
{
    /// <summary>
    /// Implements seven repository interfaces over the same database, so any of those interfaces
    /// resolved to one instance shares the one lock below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CyloneRepository : RepositoryBase, 
        ICycloneRepository,
        IPrintJobRepository,
        IUserAuthenticationRepository,
        IWasteVolumeRepository,
        IWasteChannelVolumeRepository,
        IShutdownStateRepository,
        IMaintenanceOperationRepository
    {
        /// <summary>
        /// Guards every context opened by this instance; it is an instance field, so two
        /// CyloneRepository instances do not block each other.
        /// </summary>
        private readonly object _cycloneReadWriteLock = new();

        public CyloneRepository(IErrorHandler errorHandler) : base(errorHandler)
        {
            // Raises the update event once on construction with an empty payload, before any save
            // has happened.
            MaintenanceOperationDataUpdate.RaiseEvent(this, new MaintenanceOperationDataEventArgs(""));
        }

        /// <summary>
        /// Returns string.Empty on every path; databaseCreationMessage is never assigned anything
        /// else, so on failure it also returns an empty string after the error is handled.
        /// </summary>
        public string Initialize()
        {
            //Open & close each editable table to ensure that EFCore generates a database, if one does not exist
            var databaseCreationMessage = string.Empty;

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        // Running a count query is enough to make the context connect; the count
                        // itself only decides which return path is taken.
                        var result = cycloneContext.Set<MaintenanceOperationData>().Count();
                        // If the table already has rows, the method returns without calling
                        // SaveChanges.
                        if (result != 0) return string.Empty;
                        // No entities were added or changed on this context, so this save has
                        // nothing to write.
                        cycloneContext.SaveChanges();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                // The error is handed to the base class handler instead of being rethrown.
                HandleDatabaseException(ex);
                return databaseCreationMessage;
            }
        }

        /// <summary>
        /// Inserts the job and returns the same instance, whose key values EF Core sets during
        /// SaveChanges; returns null if the insert throws.
        /// </summary>
        public PrintJob AddPrintJob(PrintJob printJob)
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext())
                    {
                        cycloneContext.PrintJobs.Add(printJob);
                        cycloneContext.SaveChanges();

                        // Returning inside the using and lock still disposes the context and
                        // releases the lock.
                        return printJob;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
            
            return null;
        }

        /// <summary>
        /// Writes a detached PrintJob back without loading it first; the entity's key must identify
        /// an existing row or SaveChanges throws and the error is handled.
        /// </summary>
        public void UpdatePrintJob(PrintJob updatedPrintJob)
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        // Attach starts tracking the object as Unchanged, so without the next step
                        // SaveChanges would write nothing.
                        cycloneContext.PrintJobs.Attach(updatedPrintJob);

                        EntityEntry<PrintJob> entry = cycloneContext.Entry(updatedPrintJob);
                        // Marking the entry Modified makes EF Core update every mapped column from
                        // the object's current values, not only the ones that changed.
                        entry.State = EntityState.Modified;

                        cycloneContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Loads all print jobs into a list that is detached once the context is disposed.
        /// </summary>
        public IList<PrintJob> GetPrintJobs()
        {
            List<PrintJob> printJobs = null;

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        printJobs = cycloneContext.PrintJobs.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            // Null rather than an empty list when the query throws; an empty table gives an empty
            // list.
            return printJobs;
        }

        /// <summary>
        /// Same add-and-return pattern as AddPrintJob, reached through
        /// Set&lt;UserAuthentication&gt;() instead of a named DbSet property.
        /// </summary>
        public UserAuthentication AddUserAuthentication(UserAuthentication userAuthentication)
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        cycloneContext.Set<UserAuthentication>().Add(userAuthentication);
                        cycloneContext.SaveChanges();

                        return userAuthentication;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return null;
        }

        /// <summary>
        /// Attach plus Modified writes every column of the given object; a key with no matching row
        /// makes SaveChanges fail into the error handler.
        /// </summary>
        public void UpdateUserAuthentication(UserAuthentication updatedUserAuthentication)
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        cycloneContext.Set<UserAuthentication>().Attach(updatedUserAuthentication);

                        EntityEntry<UserAuthentication> entry = cycloneContext.Entry(updatedUserAuthentication);
                        entry.State = EntityState.Modified;

                        cycloneContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Returns null on error and an empty list for an empty table.
        /// </summary>
        public IList<UserAuthentication> GetUserAuthentications()
        {
            List<UserAuthentication> result = null;

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        result = cycloneContext.Set<UserAuthentication>().ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return result;
        }

        /// <summary>
        /// Reads only the first WasteVolume row; any further rows are ignored.
        /// </summary>
        public double GetWasteVolume()
        {
            WasteVolume wasteVolume = null;

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        wasteVolume = cycloneContext.WasteVolumes.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            // Both a missing row and a failed query give 0, so callers cannot tell them apart.
            if (wasteVolume != null)
                return wasteVolume.CalculatedVolume;

            return 0;
        }

        /// <summary>
        /// Upserts the single WasteVolume row: creates it on the first call, otherwise overwrites
        /// CalculatedVolume on the row already there.
        /// </summary>
        public void SaveWasteVolume(double calculatedVolume)
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        var wasteVolume = cycloneContext.WasteVolumes.FirstOrDefault();
                        // No row yet, so a new one is inserted carrying the value.
                        if (wasteVolume == null)
                        {
                            wasteVolume = new WasteVolume() { CalculatedVolume = calculatedVolume };
                            cycloneContext.WasteVolumes.Add(wasteVolume);
                            cycloneContext.SaveChanges();
                        }
                        else
                        {
                            // The row was loaded by this context and is already tracked, so
                            // changing the property would be detected anyway; setting Modified
                            // marks all columns for update.
                            wasteVolume.CalculatedVolume = calculatedVolume;
                            EntityEntry<WasteVolume> entry = cycloneContext.Entry(wasteVolume);
                            entry.State = EntityState.Modified;
                            cycloneContext.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Returns six values in channel order 0 to 5 when a row exists, and an empty array when
        /// there is none.
        /// </summary>
        public double[] GetWasteChannelVolume()
        {
            WasteChannelVolume wasteChannelVolume = null;

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        wasteChannelVolume = cycloneContext.WasteChannelVolumes.FirstOrDefault();
                    }
                }
            }
            catch (Exception)
            {
            }

            // Any exception from the query is swallowed without calling HandleDatabaseException,
            // leaving wasteChannelVolume null so an empty array is returned.
            var wasteChannelVolumes = new List<double>();
            if (wasteChannelVolume != null)
            {
                wasteChannelVolumes.Add(wasteChannelVolume.Channel0);
                wasteChannelVolumes.Add(wasteChannelVolume.Channel1);
                wasteChannelVolumes.Add(wasteChannelVolume.Channel2);
                wasteChannelVolumes.Add(wasteChannelVolume.Channel3);
                wasteChannelVolumes.Add(wasteChannelVolume.Channel4);
                wasteChannelVolumes.Add(wasteChannelVolume.Channel5);
            }


            // Callers must check Length: it is either 0 or 6.
            return wasteChannelVolumes.ToArray();
        }

        /// <summary>
        /// Upserts the single WasteChannelVolume row from an array indexed by channel number.
        /// </summary>
        public void SaveWasteChannelVolume(double[] wasteChannelVolumes)
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        var wasteChannelVolume = cycloneContext.WasteChannelVolumes.FirstOrDefault();
                        if (wasteChannelVolume == null)
                        {
                            wasteChannelVolume = new WasteChannelVolume();
                            // A new row keeps 0 for any channel the array does not reach.
                            UpdateWasteChannelVolumes(wasteChannelVolumes, wasteChannelVolume);
                            cycloneContext.WasteChannelVolumes.Add(wasteChannelVolume);
                            cycloneContext.SaveChanges();
                        }
                        else
                        {
                            // For an existing row, channels beyond the array's length keep their
                            // stored values.
                            UpdateWasteChannelVolumes(wasteChannelVolumes, wasteChannelVolume);
                            EntityEntry<WasteChannelVolume> entry = cycloneContext.Entry(wasteChannelVolume);
                            entry.State = EntityState.Modified;
                            cycloneContext.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Copies array items onto Channel0 to Channel5 by index; for [1.5, 2.0], Channel0 becomes
        /// 1.5, Channel1 becomes 2.0 and the others are left as they were.
        /// </summary>
        private void UpdateWasteChannelVolumes(double[] wasteChannelVolumes, WasteChannelVolume wasteChannelVolume)
        {
            // Indexes above 5 match no case and are ignored, and a null array throws here and
            // reaches the caller's catch.
            for (int i = 0; i < wasteChannelVolumes.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        wasteChannelVolume.Channel0 = wasteChannelVolumes[i];
                        break;
                    case 1:
                        wasteChannelVolume.Channel1 = wasteChannelVolumes[i];
                        break;
                    case 2:
                        wasteChannelVolume.Channel2 = wasteChannelVolumes[i];
                        break;
                    case 3:
                        wasteChannelVolume.Channel3 = wasteChannelVolumes[i];
                        break;
                    case 4:
                        wasteChannelVolume.Channel4 = wasteChannelVolumes[i];
                        break;
                    case 5:
                        wasteChannelVolume.Channel5 = wasteChannelVolumes[i];
                        break;
                }
            }
        }

        /// <summary>
        /// Looks only at the first shutdown state row.
        /// </summary>
        public bool HasShutdownState()
        {
            ShutdownState shutdownState = null;

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        shutdownState = cycloneContext.ShutdownStates.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            // False when there is no row, when the query failed, or when that row's HasState is
            // false.
            return (shutdownState != null) && shutdownState.HasState;
        }

        /// <summary>
        /// Copies every shutdown state row into memory and then takes the first, so the result is
        /// the Sequence of the first row in query order, or an empty string if none exists or the
        /// read fails.
        /// </summary>
        public string GetStartupSequence()
        {
            ShutdownState startupState = null;
            List<ShutdownState> startupStates = new();

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        // Enumerating the DbSet runs a query over the whole table.
                        foreach (var state in cycloneContext.ShutdownStates!)
                        {
                            startupStates.Add(state);
                        }

                        // FirstOrDefault works on the in-memory list here, so the whole table has
                        // already been read.
                        startupState = startupStates.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return startupState != null ? startupState.Sequence : string.Empty;
        }

        /// <summary>
        /// True when at least one shutdown state row has Error equal to 0; rows with any non-zero
        /// error are skipped.
        /// </summary>
        public bool CheckStartupNextIndex()
        {
            ShutdownState startupState = null;
            List<ShutdownState> startupStates = new();

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) 
                    {
                        foreach (var state in cycloneContext.ShutdownStates!)
                        {
                            // Only rows without a recorded error qualify.
                            if(state.Error == 0)
                                startupStates.Add(state);
                        }

                        startupState = startupStates.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return startupState != null;
        }

        /// <summary>
        /// Has the same body and result as CheckStartupNextIndex: true if any row has Error equal
        /// to 0.
        /// </summary>
        public bool CheckStartupSequence()
        {
            ShutdownState startupState = null;
            List<ShutdownState> startupStates = new();

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) 
                    {
                        foreach (var state in cycloneContext.ShutdownStates!)
                        {
                            if (state.Error == 0)
                                startupStates.Add(state);
                        }

                        startupState = startupStates.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return startupState != null;
        }

        /// <summary>
        /// Reads NextIndex from the first shutdown state row.
        /// </summary>
        public int GetStartupNextIndex()
        {
            ShutdownState startupState = null;
            List<ShutdownState> startupStates = new();

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext())
                    {
                        foreach (var state in cycloneContext.ShutdownStates!)
                        {
                            startupStates.Add(state);
                        }

                        startupState = startupStates.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            if(startupState != null)
                return startupState.NextIndex;

            // -1 marks the absence of a row or a failed read, and matches the default nextIndex
            // that SaveShutdownState stores.
            return -1;
        }

        /// <summary>
        /// Returns every shutdown state row with the deepest Depth first; rows sharing a Depth have
        /// no set order between them.
        /// </summary>
        public IList<ShutdownState> FindNestedSequences()
        {
            var nestedSequences = new List<ShutdownState>();

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        // Ordering runs in the query, so rows arrive sorted by Depth descending;
                        // for depths 0, 2 and 1 the order is 2, 1, 0.
                        nestedSequences = cycloneContext.ShutdownStates!.OrderByDescending(x => x.Depth).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            // On error this is still the empty list created at the start, never null.
            return nestedSequences;
        }

        /// <summary>
        /// Always appends a new row and never updates an existing one, so each call adds one entry
        /// to the list that other methods scan.
        /// </summary>
        public void SaveShutdownState(string sequence, int nextIndex = -1, int currentIndex = 0, int depth = -1, int errorCode = 0, long maintDbRecordId = 0, bool isTopLevel = false)
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        // HasState needs a sequence that is not empty or whitespace, nextIndex of
                        // at least 1 and currentIndex of at least 0; ("A", 2, 0) gives true, while
                        // the default nextIndex of -1 always gives false.
                        var shutdownState = new ShutdownState()
                        {
                            Sequence = sequence,
                            NextIndex = nextIndex,
                            CurrentIndex = currentIndex,
                            Depth = depth,
                            HasState = (!string.IsNullOrEmpty(sequence) && !string.IsNullOrWhiteSpace(sequence) && (nextIndex >= 1) && (currentIndex >= 0)),
                            MaintDbRecordId = maintDbRecordId,
                            Error = errorCode,
                            IsTopLevel = isTopLevel,
                        };

                        // The null-forgiving operator only silences a nullable warning; it does
                        // not check anything at run time.
                        cycloneContext.ShutdownStates!.Add(shutdownState);
                        cycloneContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Removes a single row: the last one returned when the table is enumerated, which depends
        /// on the order the database returns rows in.
        /// </summary>
        public void ClearShutdownState()
        {
            var shutdownStates = new List<ShutdownState>();

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext())
                    {
                        foreach (var state in cycloneContext.ShutdownStates!)
                        {
                            shutdownStates.Add(state);
                        }

                        cycloneContext.SaveChanges();

                        // LastOrDefault works on the in-memory list, so the whole table is read
                        // before one row is chosen.
                        var lastShutdownState = shutdownStates.LastOrDefault();

                        // An empty table leaves nothing to remove, and the save that follows
                        // writes nothing.
                        if (lastShutdownState != null)
                            cycloneContext.ShutdownStates.Remove(lastShutdownState);

                        cycloneContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Deletes every shutdown state row in one save.
        /// </summary>
        public void ClearAllShutdownStates()
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext())
                    {
                        foreach (var state in cycloneContext.ShutdownStates!)
                        {
                            // Remove only marks the entity as Deleted in the change tracker, and
                            // nothing is sent to the database until SaveChanges.
                            cycloneContext.ShutdownStates.Remove(state);
                        }

                        cycloneContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Runs ClearShutdownState first and takes its lock separately, so the removal and the
        /// error update happen in two locked steps rather than one.
        /// </summary>
        public void SetError(int errorCode)
        {
            // One row is removed before the error is written, so the row that gets the error code
            // is the first of those left.
            ClearShutdownState();

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext())
                    {
                        // When no rows are left, a new row is created that holds only the error
                        // code and default values for every other column.
                        var shutdownState = cycloneContext.ShutdownStates.FirstOrDefault();
                        if (shutdownState == null)
                        {
                            shutdownState = new ShutdownState() { Error = errorCode };
                            cycloneContext.ShutdownStates.Add(shutdownState);
                            cycloneContext.SaveChanges();
                        }
                        else
                        {
                            shutdownState.Error = errorCode;
                            EntityEntry<ShutdownState> entry = cycloneContext.Entry(shutdownState);
                            entry.State = EntityState.Modified;
                            cycloneContext.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <summary>
        /// Returns the Error of the first shutdown state row.
        /// </summary>
        public int GetError()
        {
            ShutdownState shutdownState = null;

            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext())
                    {
                        shutdownState = cycloneContext.ShutdownStates.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            if (shutdownState != null)
                return shutdownState.Error;

            // No row or a failed read reports 0, the same value as no error.
            return 0;
        }

        /// <summary>
        /// Resets Error to 0 on the first row only; other rows keep their codes, which
        /// CheckStartupNextIndex and CheckStartupSequence still filter on.
        /// </summary>
        public void ClearError()
        {
            try
            {
                lock (_cycloneReadWriteLock)
                {
                    using (var cycloneContext = new CycloneDbContext()) {
                        var shutdownState = cycloneContext.ShutdownStates.FirstOrDefault();
                        // With no row there is nothing to clear, and no row is created.
                        if (shutdownState != null)
                        {
                            shutdownState.Error = 0;
                            EntityEntry<ShutdownState> entry = cycloneContext.Entry(shutdownState);
                            entry.State = EntityState.Modified;
                            cycloneContext.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        #region ICommanderRepository

        /// <summary>
        /// Raised by SaveMaintenanceOperationData when asked to and by the constructor; the payload
        /// is the stored text.
        /// </summary>
        public event EventHandler<MaintenanceOperationDataEventArgs> MaintenanceOperationDataUpdate;

        /// <summary>
        /// Has no try/catch, so database errors propagate to the caller instead of going to
        /// HandleDatabaseException.
        /// </summary>
        public string GetMaintenanceOperationData()
        {
            MaintenanceOperationData commanderData;

            lock (_cycloneReadWriteLock)
            {
                using (var cycloneContext = new CycloneDbContext()) {
                    commanderData = cycloneContext.MaintenanceOperationDatas.FirstOrDefault();
                }
            }

            // Null when the table has no row, as well as when the stored value is null.
            return commanderData?.CurrentOperationData;
        }

        /// <summary>
        /// Single-row table: the first row is overwritten or created. When raiseEvent is true,
        /// MaintenanceOperationDataUpdate is raised after saving.
        /// </summary>
        public void SaveMaintenanceOperationData(string maintenanceOperationJson, bool raiseEvent = false)
        {
            // Exceptions from the save propagate, and then the event is not raised.
            lock (_cycloneReadWriteLock)
            {
                using (var context = new CycloneDbContext()) {
                    var commanderData = context.MaintenanceOperationDatas.FirstOrDefault();
                    if (commanderData == null)
                    {
                        commanderData = new MaintenanceOperationData() { CurrentOperationData = maintenanceOperationJson };
                        context.MaintenanceOperationDatas.Add(commanderData);
                        context.SaveChanges();
                    }
                    else
                    {
                        commanderData.CurrentOperationData = maintenanceOperationJson;
                        EntityEntry<MaintenanceOperationData> entry = context.Entry(commanderData);
                        entry.State = EntityState.Modified;
                        context.SaveChanges();
                    }
                }
            }

            // Raised after the lock is released and the context disposed, so handlers can call
            // back into this repository without blocking on the lock.
            if (raiseEvent)
                MaintenanceOperationDataUpdate.RaiseEvent(this, new MaintenanceOperationDataEventArgs(maintenanceOperationJson));
        }

        /// <summary>
        /// Deletes the single maintenance row if present; errors propagate, and no event is raised.
        /// </summary>
        public void ClearMaintenanceOperationData()
        {
            lock (_cycloneReadWriteLock)
            {
                using (var context = new CycloneDbContext()) {
                    var commanderData = context.MaintenanceOperationDatas.FirstOrDefault();

                    // An empty table is left as it is, with no save.
                    if (commanderData != null)
                    {
                        context.MaintenanceOperationDatas.Remove(commanderData);
                        context.SaveChanges();
                    }
                }
            }
        }

        #endregion ICommanderRepository
    }
}
