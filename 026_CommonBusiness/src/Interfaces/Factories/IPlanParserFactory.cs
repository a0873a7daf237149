/*
 * Declares a factory contract for building travel-plan and slice-plan parsers, each from a
 * parameter manager and a material manager, alongside a machine configuration that can be read or
 * replaced.
 */
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Managers;

namespace Common.Business.Interfaces.Factories;
public interface IPlanParserFactory
{
    /// <summary>
    /// Gets or sets the MachineConfiguration
    /// </summary>
    Services.IMachineConfiguration MachineConfiguration { get; set; }
    ITravelPlanParser CreateTravelPlanParser(IParameterManager parameterManager, IMaterialManager materialManager);

    ISlicePlanParser CreateSlicePlanParser(IParameterManager parameterManager, IMaterialManager materialManager);
}
