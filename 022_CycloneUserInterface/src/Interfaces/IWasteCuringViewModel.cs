using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Interface for providing the waste curing tool.
/// </summary>
public interface IWasteCuringViewModel : IToolViewModel
{
}
