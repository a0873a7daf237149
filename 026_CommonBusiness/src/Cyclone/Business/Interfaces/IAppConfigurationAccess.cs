/*
 * Declares the calls that save maintenance sequence settings, store and read category labels for
 * operation primitives, and name or delete a sequence's file.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration;
using Common.Business.Operations;

namespace Cyclone.Business.Interfaces;

public interface IAppConfigurationAccess
{
    void SaveMaintenanceSequencesConfiguration(IMaintenanceSequenceConfiguration maintenanceSequence);
    
    /// <summary>
    /// Each tuple pairs one primitive with its category text.
    /// </summary>
    void SavePrimitiveConfigurationCategories(IList<Tuple<OperationPrimitive, string>> categories);

    IList<Tuple<OperationPrimitive, string>> GetPrimitiveConfigurationCategories();

    string BuildSequenceFileName(string sequenceName);

    void DeleteSequenceFile(string sequenceName);
}
