/*
 * Exposes the static AppConfiguration store through the IAppConfigurationAccess interface by
 * handing each call straight to the matching static member, adding no state, caching or checks of
 * its own, so callers depend on the interface rather than the static class.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration;
using Common.Business.Operations;
using Cyclone.Business.Interfaces;

namespace Cyclone
{
    internal class AppConfigurationAccess  : IAppConfigurationAccess
    {
        public void SaveMaintenanceSequencesConfiguration(IMaintenanceSequenceConfiguration maintenanceSequence)
        {
            AppConfiguration.SaveMaintenanceSequencesConfiguration(maintenanceSequence);
        }

        /// <summary>
        /// The interface and the static store use different names for this operation, so the
        /// mapping is kept here; the category list passes through unchanged in both directions.
        /// </summary>
        public void SavePrimitiveConfigurationCategories(IList<Tuple<OperationPrimitive, string>> categories)
        {
            AppConfiguration.SaveSystemConfigurationPrimitiveCategories(categories);
        }

        public IList<Tuple<OperationPrimitive, string>> GetPrimitiveConfigurationCategories()
        {
            return AppConfiguration.GetSystemConfigurationPrimitiveCategories();
        }

        public string BuildSequenceFileName( string sequenceName)
        {
            return AppConfiguration.BuildSequenceFileName(sequenceName);
        }
        public void DeleteSequenceFile(string sequenceName)
        {
            AppConfiguration.DeleteSequenceFile(sequenceName);
        }
    }
}
