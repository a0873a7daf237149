/*
 * Callers list sequence configurations and names, run one primitive at a time asynchronously, save
 * edited sequences and primitive categories, and learn of configuration changes through an event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Maintenance sequences and primitives of the back end.
    /// </summary>
    public interface IMaintenanceSequencesAdapter
    {
        IPrimitivesConfiguration PrimitivesConfiguration { get; }
        /// <summary>
        /// Each entry pairs a primitive with a string category;
        /// SavePrimitiveConfigurationCategories takes the same shape back.
        /// </summary>
        IList<Tuple<OperationPrimitive, string>> PrimitivesCategories { get; }
        event System.EventHandler<System.EventArgs> MaintenanceConfigurationUpdated;
        IList<string> SequenceNames { get; }
        IList<string> WizardSequenceNames { get; }
        IList<IOperationSequenceConfiguration> OperationSequenceConfigurations { get; }
        IList<IErrorRecoverySequenceConfiguration> ErrorRecoveryConfigurationsList { get; }
        IList<IOperationSequenceConfiguration> ActiveSequences { get; }
        /// <summary>
        /// Returns a task, so callers await the OperationResult; the token lets them cancel a
        /// running primitive.
        /// </summary>
        Task<OperationResult> RunPrimitive(IOperationConfiguration operationConfiguration, CancellationToken token);
        bool UpdateMaintenanceSequenceConfiguration(IList<IOperationSequenceConfiguration> operationSequenceConfigurations);
        void SavePrimitiveConfigurationCategories(IList<Tuple<OperationPrimitive, string>> categories);
        string BuildSequenceFileName(string sequenceName);
    }
}
