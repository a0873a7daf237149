/*
 * Synchronous settings pairing a stage category with a specific stage, both settable.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IWetHOWMainConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// This interface does not check that the stage belongs to the category.
        /// </summary>
        public WetHOWStageCategory WetHowStageCategory { get; set; }

        public WetHOWStage WetHowStage { get; set; }
    }
}
