using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Interface for providing the parameters tool.
/// </summary>
public interface IParametersViewModel : IToolViewModel
{
}
