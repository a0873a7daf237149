using Common.Business.Interfaces.Configuration;
using Common.Business.Operations;
using System;
using System.Collections.Generic;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Cyclone-specific access to the shared app.config
/// </summary>
public interface IAppConfigurationAccess
{
    /// <summary>
    /// Save the specified (for example, recorded) sequence
    /// </summary>
    void SaveMaintenanceSequencesConfiguration(IMaintenanceSequenceConfiguration maintenanceSequence);

    /// <summary>
    /// Store the paired list of  primitive/category
    /// </summary>
    void SavePrimitiveConfigurationCategories(IList<Tuple<OperationPrimitive, string>> categories);

    /// <summary>
    /// Maps a sequence name to its configuration file path; DeleteSequenceFile removes that file.
    /// </summary>
    string BuildSequenceFileName(string sequenceName);

    void DeleteSequenceFile(string sequenceName);
}
