/*
 * Static shortcut that builds a PrintTravelData from job data, parameters and machine
 * configuration, always with travel number 0. As a top-level class without a modifier, it is
 * internal to its assembly.
 */
using Common.Business.Interfaces.Managers;
using Common.Hardware;
using Common.Services;

namespace Common.Business.Models
{
    static class PrintTravelHelper
    {
        public static PrintTravelData CreatePrintTravelData(PrintJobData jobData, IParameterManager parameterManager, IMachineConfiguration machineConfiguration)
        {
            return new PrintTravelData(jobData, parameterManager, machineConfiguration);
        }
    }
}
