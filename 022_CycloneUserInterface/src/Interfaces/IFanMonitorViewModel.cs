/*
 * A fan's readings plus its id and name, a command to set its duty, and Update for fresh data.
 */
using Common.Services.Interfaces;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IFanMonitorViewModel : IFanData
    {
        int Id { get; }

        string Name { get; }

        ICommand SetFanDutyCommand { get; }

        void Update(IFanData data);
    }
}
