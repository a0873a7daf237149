/*
 * Disposable service pane that brings the machine's monitors together: six axis view models, four
 * linear and two rotational; lists of LED strip, fan and material pump models; and single monitors
 * for the UV lamp, doors, waste curing, environment, pressure-vacuum and print block. Service mode
 * is begun and ended by commands, with CanRunService and RunningService as flags beside them.
 */
using Cyclone.UserInterface.Interfaces.Dock;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IServiceViewModel : IToolViewModel, IDisposable
    {
        bool RunningService { get; }

        bool CanRunService { get; }

        ICommand BeginServiceCommand { get; }

        ICommand EndServiceCommand { get; }

        ILinearAxisViewModel RAxis { get; }

        ILinearAxisViewModel ZAxis { get; }

        ILinearAxisViewModel UvAxis { get; }

        ILinearAxisViewModel ServiceStationAxis { get; }

        IRotationalAxisViewModel ThetaAxis { get; }

        IRotationalAxisViewModel RollerAxis { get; }

        IList<IRgbLedStripViewModel> RgbLedStripsViewModels { get; }

        IMainUvLampViewModel MainUvLampViewModel { get; }

        IDoorsViewModel DoorsViewModel { get; }

        IWasteCuringMonitorViewModel WasteCuringMonitorViewModel { get; }

        IEnvironmentMonitorViewModel EnvironmentMonitorViewModel { get; }

        IPressvacMonitorViewModel PressvacMonitorViewModel { get; }

        IPrintBlockServiceMonitorViewModel PrintBlockServiceMonitorViewModel { get; }
        IList<IFanMonitorViewModel> FanMonitorViewModels { get; }

        IList<IMaterialPumpMonitorViewModel> MaterialPumpMonitorViewModels { get; }
    }
}
