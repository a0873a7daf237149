/*
 * A workflow step editor edits three integers that together form a GlobalTestId. They are seeded
 * from the supplied configuration or the factory default, and each setter notifies on every write.
 * HasChanges compares all three with Configuration, Cancel copies them back, and
 * CreateConfiguration packs them into a new GlobalTestId for the factory and stores the result as
 * Configuration.
 */
using System.Threading;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Models;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SetBitIdViewModel : PrimitiveViewModel, Common.Business.Interfaces.Operations.ISetBitId
    {
        /// <summary>
        /// GroupId, TestId and StepId always travel together, in that order, into the GlobalTestId
        /// constructor.
        /// </summary>
        private int _groupId;
        private int _testId;
        public int TestId
        {
            get => _testId;
            set { _testId = value; NotifyPropertyChanged(); }
        }

        private int _stepId;
        public int StepId
        {
            get => _stepId;
            set { _stepId = value; NotifyPropertyChanged(); }
        }

        public int GroupId
        {
            get => _groupId;
            set { _groupId = value; NotifyPropertyChanged(); }
        }

        public SetBitIdViewModel(
            CancellationTokenSource tokenSource, 
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration, 
            IDragCanvas dragCanvas = null) : 
            base(OperationPrimitive.SetBitId, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config =
                opConfiguration == null
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SetBitId) as ISetBitIdConfiguration
                    : opConfiguration as ISetBitIdConfiguration;
            if (config != null)
            {
                // Each id is assigned through its setter, so each one raises its own notification
                // during construction.
                GroupId = config.GlobalTestId.GroupId;
                TestId = config.GlobalTestId.TestId;
                StepId = config.GlobalTestId.StepId;
            }
        }

        public override bool HasChanges
        {
            get
            {
                if (Configuration is ISetBitIdConfiguration config)
                {
                    // Any single differing part counts as a change and returns true before the
                    // base result is consulted.
                    if (config.GlobalTestId.GroupId != GroupId || config.GlobalTestId.TestId != TestId || config.GlobalTestId.StepId != StepId)
                        return true;
                }
                return base.HasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            if (Configuration is ISetBitIdConfiguration config)
            {
                GroupId = config.GlobalTestId.GroupId;
                TestId = config.GlobalTestId.TestId;
                StepId = config.GlobalTestId.StepId;
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The constructor arguments follow the order group, test, step, matching how the three
            // parts are read back from GlobalTestId.
            Configuration = OperationConfigurationFactory.CreateSetBitIdConfiguration(Alias, id, nextId, new GlobalTestId(GroupId, TestId, StepId));
            return Configuration;
        }
    }
}
