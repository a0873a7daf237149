using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Interface for providing the counters tool.
/// </summary>
public interface ICountersViewModel : IToolViewModel
{
}
