/*
 * Builds the top-level application view model in one call. The call hands it the version text, the
 * layout file name, the command history, every factory it uses, a logging model for each LogType
 * and a cap on log lines.
 */
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Logging;
using Cyclone.Business.Interfaces.Models;
using System.Collections.Generic;

namespace Cyclone.UserInterface.Interfaces.Factories
{
    public interface IApplicationFactory
    {
        IAppViewModel CreateAppViewModel(string versionString, IOperationConfigurationFactory operationConfigurationFactory, string layoutFileName, ICommandHistory commandHistory, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IViewFactory viewFactory, IViewModelFactory viewModelFactory, IDictionary<LogType, IMessageLoggingModel> loggingModels, int maxLogLines);
    }
}
