namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a logical viewmodel.
/// </summary>
public interface ILogicalViewModel : IOperationViewModel
{
    /// <summary>
    /// Gets the operation configuration factory.
    /// </summary>
    IOperationConfigurationFactory OperationConfigurationFactory { get; }

    /// <summary>
    /// Gets the primitive type of this view model.
    /// </summary>
    OperationPrimitive Primitive { get; }

    /// <summary>
    /// Gets the tooltip that sums up the step's settings.
    /// </summary>
    string Tooltip { get; }
}
