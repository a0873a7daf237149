namespace Cyclone.UserInterface.Interfaces.Primitives;

using Cyclone.UserInterface.Interfaces.Dock;

/// <summary>
/// Interface for providing the primitives tool viewmodel.
/// </summary>
public interface IPrimitivesViewModel : IToolViewModel
{
}
