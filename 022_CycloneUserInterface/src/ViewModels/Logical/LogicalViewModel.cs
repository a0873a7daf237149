/*
 * Abstract base for logical-operation view models. It passes the operation primitive,
 * configuration factory, optional configuration and drag canvas to DataSharingViewModel, and also
 * keeps the primitive and the factory in its own properties. Primitive and Tooltip raise a change
 * notification on every assignment, even when the value is unchanged.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.ViewModels.Logical
{
  
    public abstract class LogicalViewModel : DataSharingViewModel, ILogicalViewModel
    {
        private OperationPrimitive _primitive;
        private string _tooltip;

        public OperationPrimitive Primitive
        {
            get => _primitive;

            set
            {

                _primitive = value;
                NotifyPropertyChanged(string.Empty, nameof(Primitive));
            }
        }

        public IOperationConfigurationFactory OperationConfigurationFactory { get; }

        protected LogicalViewModel(OperationPrimitive primitive, IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration configuration = null, IDragCanvas dragCanvas = null) : base(primitive,  operationConfigurationFactory, configuration, dragCanvas)
        {
            // Assigned through the setter, so a Primitive change notification is raised during
            // construction. Configuration is assigned again here after the base constructor has
            // already received it.
            Primitive = primitive;
            OperationConfigurationFactory = operationConfigurationFactory;
            Configuration = configuration;
        }

        public virtual string Tooltip
        {
            get => _tooltip;
            set
            {
                _tooltip = value; 
                NotifyPropertyChanged(string.Empty, nameof(Tooltip));
            }
        }
    }
}
