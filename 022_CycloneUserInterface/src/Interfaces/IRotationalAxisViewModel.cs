/*
 * A rotational axis with a settable Rps value, commands to spin, stop, abort and wait, and Update
 * from IRotationalAxisData.
 */
using Common.Services.Interfaces;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IRotationalAxisViewModel : IAxisViewModel, IRotationalAxisData
    {
        float Rps { get; set; }

        ICommand SpinCommand { get; }

        ICommand StopSpinCommand { get; }

        ICommand AbortSpinCommand { get; }

        ICommand WaitCommand { get; }

        void Update(IRotationalAxisData axisData);
    }
}
