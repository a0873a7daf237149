using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Interface for providing the translation tool.
/// </summary>
public interface ITranslationViewModel : IToolViewModel
{
}
