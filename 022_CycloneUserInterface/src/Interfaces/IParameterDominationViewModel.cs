using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Interface for providing the parameter domination editor.
/// </summary>
public interface IParameterDominationViewModel : IToolViewModel
{
}
