using System;

namespace Cyclone.UserInterface.Interfaces.Dock
{
    /// <summary>
    /// A tool pane of the dock, matched to its saved layout slot by ContentId.
    /// </summary>
    public interface IToolViewModel : IPaneViewModel, IDisposable
    {
    }
}
