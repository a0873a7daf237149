/*
 * Copies parameter values between the parameter database, the printer firmware and the user,
 * driven by a list of flagged entries or by one special mode. Each tuple holds a parameter ID,
 * flags for which transfers to run, and a fixed value. The constructor either builds that list for
 * all firmware parameters or takes it from the configuration. Run performs the transfers in a
 * fixed order, prompting the user first and waiting on DoWork, while HandleUserResponse stores the
 * entered values that Run then writes. Firmware counters are updated at the end when
 * IsSetFwCounters is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Logical
{
    public class SetParameter : PromptUser
    {
        private readonly IPrinter _printer;
        /// <summary>
        /// Tuple items are: 1 parameter ID; 2 write the database value to the printer; 3 prompt the
        /// user; 4 write the fixed value to the printer; 5 the fixed value; 6 set the database to
        /// the printer value; 7 write the fixed value to the database. An entry can set several
        /// flags and then goes through each matching step in Run.
        /// </summary>
        private readonly IList<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>> _parameterList;
        public bool IsSetFwCounters { get; set; }
        private readonly bool _bypassCache;
        private readonly SetParameterMode _mode;
        /// <summary>
        /// Values returned by the user prompt; null until HandleUserResponse supplies an array of
        /// IParameterValue.
        /// </summary>
        private IParameterValue[] _parameterValues;

        public SetParameter(ISetParameterConfiguration configuration, IErrorHandler errorHandler,
            IParameterManager parameterManager, IPrinter printer)
            : base(OperationPrimitive.SetParameter, configuration, errorHandler, parameterManager)
        {
            if (printer == null)
                throw new ArgumentNullException("printer");
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            _printer = printer;
            IsSetFwCounters = configuration.IsSetFwCounters;
            _bypassCache = configuration.BypassCache;
            _mode = configuration.Mode;

            // For the two all-parameter modes, only parameters with a non-blank FwName are listed,
            // each with just one flag set: Item2 when writing database values to the printer,
            // Item6 when writing printer values to the database.
            if (configuration.Mode == SetParameterMode.SetPrinterToDatabaseValueForAllFwParameters
                || configuration.Mode == SetParameterMode.SetDatabaseToPrinterValueForAllFwParameters)
            {
                IParameter[] parameters = ParameterManager.GetParameters(_bypassCache);
                _parameterList = new List<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>>();

                foreach (IParameter p in parameters)
                {
                    if (string.IsNullOrWhiteSpace(p.FwName))
                    {
                        continue;
                    }

                    _parameterList.Add(new Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>(p.ParameterIDs,
                        (configuration.Mode ==
                         SetParameterMode.SetPrinterToDatabaseValueForAllFwParameters),
                        false,
                        false,
                        null,
                        (configuration.Mode ==
                         SetParameterMode.SetDatabaseToPrinterValueForAllFwParameters), false));
                }
            }
            else if (configuration.Mode != SetParameterMode.SetPrinterToDbValueForAllDifferentFwParametersAndForceRestart)
            {
                // In the force-restart mode the list stays null; Run takes its own branch for that
                // mode and never reads it.
                _parameterList = configuration.ParameterList;
            }
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"Running operation SetParameter; bypassCache = {_bypassCache}");

            if (_mode == SetParameterMode.SetPrinterToDbValueForAllDifferentFwParametersAndForceRestart)
            {
                bool isRestartNeeded = false;
                // When this call returns false, IsForceRestart is left as it was; when it returns
                // true, IsForceRestart is set to whether a restart is needed.
                if(ParameterManager.UpdateFwWithDbParametersIfDifferentValues(out isRestartNeeded,
                    _bypassCache))
                {
                    if (isRestartNeeded)
                    {
                        Logger.Log(LogLevel.Info,
                            "Change some of FW parameters to DB values which had different values. Set IsForceRestart to true.");
                        _printer.IsForceRestart = true;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, "Change some of FW parameters to DB values which had different values, but restart is not needed for these parameters.");
                        _printer.IsForceRestart = false;
                    }
                }
            }
            else
            {
                // This branch reads _parameterList, which is empty when the configuration
                // supplied no entries, so nothing is prompted or written then.
                var promptParameters =
                    _parameterList.Where(i => i.Item3).ToList();
                if (promptParameters.Any())
                {
                    List<ParameterIDs> parameters = promptParameters.Select(i => i.Item1).ToList();

                    IParameter[] parameterArray = ParameterManager.GetParameters(parameters, _bypassCache);

                    // Cleared before prompting so that values from an earlier run are not reused
                    // if the response carries none.
                    _parameterValues = null;
                    RaiseRequestPromptEvent(this, Prompt, UserAction.UpdateParameters,
                        parameterArray);

                    await DoWork(cancellationToken);

                    if (parameterArray != null)
                    {
                        foreach (IParameter parameter in parameterArray)
                        {
                            // Parameters the user left without a value give null and are not
                            // written.
                            object value = GetValue(parameter);
                            if (value != null)
                            {
                                ParameterManager.SetValue(parameter.ParameterIDs, value, _bypassCache);
                            }
                        }
                    }

                }
                // Fixed values go to the printer as one batch of ID-value pairs; for example, two
                // flagged entries make one SetParameters call with two pairs.
                var designerParameters = _parameterList.Where(i => i.Item4).ToList();
                if (designerParameters.Any())
                {
                    List<KeyValuePair<ParameterIDs, object>> fwParameters =
                        new List<KeyValuePair<ParameterIDs, object>>();
                    foreach (Tuple<ParameterIDs, bool, bool, bool, object, bool, bool> item in designerParameters)
                    {
                        KeyValuePair<ParameterIDs, object> pair = new KeyValuePair<ParameterIDs, object>(item.Item1, item.Item5);
                        fwParameters.Add(pair);
                    }

                    if (fwParameters.Any())
                    {
                        _printer.SetParameters(fwParameters);
                    }
                }
                var dbPrinterParameters = _parameterList.Where(i => i.Item2).ToList();
                if (dbPrinterParameters.Any())
                {
                    List<KeyValuePair<ParameterIDs, object>> fwParameters =
                        new List<KeyValuePair<ParameterIDs, object>>();
                    foreach (Tuple<ParameterIDs, bool, bool, bool, object, bool, bool> item in dbPrinterParameters)
                    {
                        // Each value is read from the parameter manager at run time rather than
                        // taken from the tuple, so Item5 is ignored here.
                        object value = ParameterManager.GetValue(item.Item1, _bypassCache);
                        KeyValuePair<ParameterIDs, object> pair = new KeyValuePair<ParameterIDs, object>(item.Item1, value);
                        fwParameters.Add(pair);
                    }

                    if (fwParameters.Any())
                    {
                        _printer.SetParameters(fwParameters);
                    }
                }
                // Runs after the printer writes above, so an entry flagged in both directions
                // first sends the database value to the printer and then sets the database from
                // the printer.
                var printerDbParameters = _parameterList.Where(i => i.Item6).ToList();
                if (printerDbParameters.Any())
                {
                    List<ParameterIDs>  parameters = new List<ParameterIDs>();
                    foreach (Tuple<ParameterIDs, bool, bool, bool, object, bool, bool> item in printerDbParameters)
                    {
                        parameters.Add(item.Item1);
                    }

                    if (parameters.Any())
                    {
                        ParameterManager.SetParametersToPrinterValues(parameters, _bypassCache);
                    }
                }
                var dbDesignerParameters = _parameterList.Where(i => i.Item7).ToList();
                if (dbDesignerParameters.Any())
                {
                    foreach (var item in dbDesignerParameters)
                    {
                        if (item.Item5 != null)
                        {
                            // The response code is only logged; a failed write neither stops the
                            // remaining entries nor changes the result.
                            ResponseCode rc = ParameterManager.SetValue(item.Item1, item.Item5, _bypassCache);
                            Logger.Log(LogLevel.Info, $"### set {item.Item1} to {item.Item5} -> {rc}");
                        }
                    }
                }
            }

            // Runs after either branch, whatever the mode, and the result is always success.
            if(IsSetFwCounters)
            {
                Logger.Log(LogLevel.Debug, $"Running set FW counters inside SetParameter where IsSetFwCounters = {IsSetFwCounters}");
                ParameterManager.UpdateFwCounters();
            }

            return new OperationResult(true, NextOperationIndex);
        }

        public override void HandleUserResponse(UserResponse response, object parameter = null)
        {
            // The entered values are kept for Run, which writes them back after DoWork returns.
            if (response != UserResponse.UpdateParameters)
                throw new InvalidOperationException("SetParameter only handles UpdateParameters");
            // A parameter of any other type becomes null, which makes GetValue return null for
            // every parameter, so nothing is written.
            _parameterValues = parameter as IParameterValue[];
            ContinueSignal.Set();
        }

        /// <summary>
        /// The value the user entered for the parameter, or null when none was entered.
        /// </summary>
        private object GetValue(IParameter parameter)
        {
            // Looks up the entered value by ParameterIDs and unwraps it by its concrete value
            // interface; a missing array, a missing match or an unknown value type each give null.
            IParameterValue entered = _parameterValues?.FirstOrDefault(v => v.ParameterIDs == parameter.ParameterIDs);
            switch (entered)
            {
                case IIntegerParameterValue integerValue: return integerValue.Value;
                case IFloatParameterValue floatValue: return floatValue.Value;
                case IBooleanParameterValue booleanValue: return booleanValue.Value;
                case IStringParameterValue stringValue: return stringValue.Value;
                default: return null;
            }
        }
    }
}
