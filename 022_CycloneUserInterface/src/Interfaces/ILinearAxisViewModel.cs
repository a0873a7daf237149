/*
 * A linear axis with a settable target location and move speed alongside move and home commands,
 * refreshed from ILinearAxisData through Update.
 */
using Common.Services.Interfaces;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface ILinearAxisViewModel : IAxisViewModel, ILinearAxisData
    {
        float MoveToLocation { get; set; }

        int MoveSpeed { get; set; }

        ICommand HomeCommand { get; }

        ICommand MoveCommand { get; }

        void Update(ILinearAxisData axisData);
    }
}
