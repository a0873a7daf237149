/*
 * Creates travel and slice plan parsers that share one file system given at construction, while
 * the two managers come from each call.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Models.PrintJobs;
using Common.Services;
using Common.DataAccess.Interfaces;
using Jaldetia.Common.Utilities.Wrappers;
using System;

namespace Common.Business.Factories
{
    public class PlanParserFactory : IPlanParserFactory
    {
        private readonly IFileSystem _fileSystem;

        public PlanParserFactory(IFileSystem fileSystem)
        {
            // A null file system is refused here, so every parser this factory makes is given a
            // non-null one.
            if (fileSystem == null) throw new ArgumentNullException(nameof(fileSystem));

            _fileSystem = fileSystem;
        }

        public ITravelPlanParser CreateTravelPlanParser(IParameterManager parameterManager, IMaterialManager materialManager)
        {
            return new TravelPlanParser(_fileSystem, parameterManager, materialManager, MachineConfiguration);
        }

        public ISlicePlanParser CreateSlicePlanParser(IParameterManager parameterManager, IMaterialManager materialManager)
        {
            return new SlicePlanParser(_fileSystem, parameterManager, materialManager, MachineConfiguration);
        }

        /// <summary>
        /// Read at each create call, not at construction. Parsers made before it is set receive
        /// null, and changing it later does not alter parsers already made.
        /// </summary>
        public IMachineConfiguration MachineConfiguration
        {
            get;
            set;
        }
    }
}
