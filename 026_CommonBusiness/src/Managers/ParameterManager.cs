namespace Common.Business.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Common.Business.Interfaces.Managers;
    using Common.DataAccess;
    using Common.DataAccess.Interfaces;
    using Common.DataAccess.Parameters;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces;
    using Common.Utilities;
    using Common.Business.Helpers;
    using Common.Hardware;
    using Common.Business.ManagersArgs;
    using Common.Services.Interfaces.Errors;
    using System.Reflection;
    using Common.DataAccess.Interfaces.Utils;
    using Newtonsoft.Json;
    using Common.Business.Interfaces.Helpers;
    using Common.DataAccess.Entities;
    using Common.UniLogger.Logging;
    using Jaldetia.Common.Utilities.Logging;
    using Jaldetia.Common.Utilities.Helpers;
    using Jaldetia.Common.Utilities.Events;
    using ValueType = Common.Services.ValueType;

    /// <summary>
    /// Define a manager for all the device parameters.
    /// </summary>
    public class ParameterManager : ManagerBase, IParameterManager, IParameterDominationAccess, IPrinterClient
    {
        #region Consts

        /// <summary>
        /// The time in milliseconds to wait for parameters read from the printer.
        /// </summary>
        private const int ParameterReadTimeout = 20000;

        #endregion

        #region Fields

        /// <summary>
        /// The parameter repository.
        /// </summary>
        private readonly IParameterRepository _parameterRepository;

        /// <summary>
        /// The parameter repository.
        /// </summary>
        private readonly IDefaultParameterRepository _defaultParameterRepository;

        /// <summary>
        /// The parameter domination
        /// </summary>
        private readonly IParameterDomination _parameterDomination;


        /// <summary>
        /// The position compensation.
        /// </summary>
        private readonly IPositionCompensation _positionCompensation;

        /// <summary>
        /// The parameter wait event.
        /// </summary>
        private readonly AutoResetEvent _parameterWaitEvent;


        #region get parameters from printer

        /// <summary>
        /// A reference to the buffer where parameters read from the printer are stored.
        /// </summary>
        private IParameter[] _printerParametersBuffer;


        #endregion

        /// <summary>
        /// manager executer
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;

        /// <summary>
        /// Pending head-change data: Item1 is the replaced-heads bit mask and Item2 lists (from,
        /// to) head positions. (-1, null) means nothing is pending. It is written by
        /// SetMaskForCounterHeadReplacement and consumed once by ResetCounterHeadReplacement.
        /// </summary>
        private (int, List<(int, int)>) _headsChangedData = (-1, null);

        /// <summary>
        /// Parameters that are skipped in the firmware comparison and whose change needs no restart.
        /// </summary>
        private readonly ParameterIDs[] _ignoreParamsList = new ParameterIDs[] { (ParameterIDs)342078, (ParameterIDs)342037, (ParameterIDs)341975 };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterManager"/> class.
        /// </summary>
        public ParameterManager(IParameterRepository parameterRepository, IParameterDomination parameterDomination, IPositionCompensation positionCompensation, IDefaultParameterRepository defaultParameterRepository, UpgradeStage upgradeStage, IErrorHandler errorHandler)
            : base(errorHandler)
        {
            if (parameterRepository == null)
            {
                throw new ArgumentNullException(nameof(parameterRepository));
            }

            if (parameterDomination == null)
            {
                throw new ArgumentNullException(nameof(parameterDomination));
            }

            if (positionCompensation == null)
            {
                throw new ArgumentNullException(nameof(positionCompensation));
            }

            // _upgradeStage is fixed here. SetParameters checks it to skip firmware writes during
            // the Upgrade stage.
            _upgradeStage = upgradeStage;
            _parameterRepository = parameterRepository;
            _defaultParameterRepository = defaultParameterRepository;
            _parameterDomination = parameterDomination;
            _positionCompensation = positionCompensation;
            // The event starts unsignalled, so GetPrinterParameters blocks until a reply or the
            // timeout.
            _parameterWaitEvent = new AutoResetEvent(false);
            MaterialConsumptionLock = new object();
            PrintHeadCountersLock = new object();

            Logger.Log(LogLevel.Information, "------new ManagerExecuter(1) parameterManager-----");
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            // A single queue is created. It is sized by NumOfQueues, and GeneralMessageQueue is
            // its only index.
            _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);

            // This instance registers itself as the IParameterManager before the constructor has
            // finished.
            InterfaceRepository.Add(typeof(IParameterManager), this);

            // This reads the repository during construction, so the database must already be
            // available.
            MTConnectAuthorizationStatus = GetIntegerValue(ParameterIDs.MTConnectAuthorizationStatus, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the registered class name
        /// </summary>
        private readonly string _registeredClassName;

        /// <summary>
        /// upgrade stage in Base plot mode
        /// </summary>
        private UpgradeStage _upgradeStage;

        /// <summary>
        /// Gets the lock object for material consumption.
        /// </summary>
        public object MaterialConsumptionLock { get; }

        /// <summary>
        /// Gets the lock object for print head counters.
        /// </summary>
        public object PrintHeadCountersLock { get; }

        /// <summary>
        /// Gets the printer client name.
        /// </summary>
        /// <value> The printer client name. </value>
        public string PrinterClientName => _registeredClassName;

        /// <summary>
        ///   Gets or sets the reference to the printer.
        /// </summary>
        public IPrinter Printer { get; set; }

        /// <summary>
        ///   Gets or sets the reference to the hasp data storage api.
        /// </summary>
        public IHaspDataStorageHelper HaspDataStorageApi { get; set; }

        /// <summary>
        /// Gets or sets the reference to the error manager.
        /// </summary>
        public IErrorManager ErrorManagerReference { get; set; }
        /// <summary>
        /// Gets or sets the reference to the MachineConfiguration.
        /// </summary>
        public IMachineConfiguration MachineConfiguration { get; set; }
        /// <summary>
        /// Gets or sets the MTConnect authorization status, read from the parameter MTConnectAuthorizationStatus.
        /// </summary>
        public int MTConnectAuthorizationStatus { get; set; }


        #endregion

        #region get parameters from db

        /// <summary>
        /// Gets a <see cref="IParameter"/> according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An <see cref="IParameter"/> instance.</returns>
        public IParameter GetParameter(ParameterIDs parameterType, bool bypassCache = false)
        {
            return _parameterRepository.GetParameter(parameterType, bypassCache);
        }

        /// <summary>
        /// Gets a <see cref="IParameterValue"/> according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An <see cref="IParameterValue"/> instance.</returns>
        public IParameterValue GetParameterValue(ParameterIDs parameterType, bool bypassCache = false)
        {
            return _parameterRepository.GetParameterValue(parameterType, bypassCache);
        }

        /// <summary>
        /// Gets all the available parameters.
        /// </summary>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameter"/>.</returns>
        public IParameter[] GetParameters(bool bypassCache = false)
        {
            return _parameterRepository.GetParameters(bypassCache);
        }

        /// <summary>
        /// Gets all the available parameters.
        /// </summary>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameterValue"/>.</returns>
        public IParameterValue[] GetParameterValues(bool bypassCache = false)
        {
            return _parameterRepository.GetParameterValues(bypassCache);
        }

        /// <summary>
        /// Gets a list of parameters.
        /// </summary>
        /// <param name="parameterTypes">The parameter types list.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameter"/>.</returns>
        public IParameter[] GetParameters(IList<ParameterIDs> parameterTypes, bool bypassCache = false)
        {
            var parameters = new List<IParameter>();
            foreach (ParameterIDs parameterType in parameterTypes)
            {
                var parameter = _parameterRepository.GetParameter(parameterType, bypassCache);

                if (parameter != null)
                {
                    parameters.Add(parameter);
                }
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Gets a list of parameters.
        /// </summary>
        /// <param name="parameterTypes">The parameter type list.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameterValue"/>.</returns>
        public IParameterValue[] GetParameterValues(IList<ParameterIDs> parameterTypes, bool bypassCache = false)
        {
            var parameters = new List<IParameterValue>();
            foreach (ParameterIDs parameterType in parameterTypes)
            {
                var parameter = _parameterRepository.GetParameterValue(parameterType, bypassCache);

                if (parameter != null)
                {
                    parameters.Add(parameter);
                }
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Gets all the available parameters according to a category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameter"/>.</returns>
        public IParameter[] GetParameters(Category category, bool bypassCache = false)
        {
            return _parameterRepository.GetParameters(category, bypassCache);
        }

        /// <summary>
        /// Gets all the available parameters according to a category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameterValue"/>.</returns>
        public IParameterValue[] GetParameterValues(Category category, bool bypassCache = false)
        {
            return _parameterRepository.GetParameterValues(category, bypassCache);
        }

        /// <summary>
        /// Gets all the available parameters according to a category.
        /// </summary>
        /// <param name="category">The parameter category.</param>
        /// <param name="subCategory">The parameter subcategory.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameter"/>.</returns>
        public IParameter[] GetParameters(Category category, SubCategory subCategory, bool bypassCache = false)
        {
            return _parameterRepository.GetParameters(category, subCategory, bypassCache);
        }

        /// <summary>
        /// Gets all the available parameters according to a category.
        /// </summary>
        /// <param name="category">The parameter category.</param>
        /// <param name="subCategory">The parameter subcategory.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An array of <see cref="IParameterValue"/>.</returns>
        public IParameterValue[] GetParameterValues(Category category, SubCategory subCategory, bool bypassCache = false)
        {
            return _parameterRepository.GetParameterValues(category, subCategory, bypassCache);
        }

        /// <summary>
        /// Gets a value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An actual value.</returns>
        public object GetValue(ParameterIDs parameterType, bool bypassCache = false)
        {
            var parameter = _parameterRepository.GetParameter(parameterType, bypassCache);

            return GetValue(parameter);
        }

        /// <summary>
        /// Gets the actual value of a parameter, read through the interface of its value type.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>An actual value; null for an unknown value type.</returns>
        public object GetValue(IParameter parameter)
        {
            switch (parameter.ValueType)
            {
                case ValueType.Boolean:
                    return ((IBooleanParameter)parameter).Value;
                case ValueType.Float:
                    return ((IFloatParameter)parameter).Value;
                case ValueType.Integer:
                    return ((IIntegerParameter)parameter).Value;
                case ValueType.String:
                    return ((IStringParameter)parameter).Value;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets a integer value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>An integer value.</returns>
        public int GetIntegerValue(ParameterIDs parameterType, bool bypassCache = false)
        {
            return _parameterRepository.GetValue<int>(parameterType, bypassCache);
        }

        /// <summary>
        /// Gets a float value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A float value.</returns>
        public float GetFloatValue(ParameterIDs parameterType, bool bypassCache = false)
        {
            return _parameterRepository.GetValue<float>(parameterType, bypassCache);
        }

        /// <summary>
        /// Gets a boolean value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A boolean value.</returns>
        public bool GetBooleanValue(ParameterIDs parameterType, bool bypassCache = false)
        {
            return _parameterRepository.GetValue<bool>(parameterType, bypassCache);
        }

        /// <summary>
        /// Gets a string value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A string value.</returns>
        public string GetStringValue(ParameterIDs parameterType, bool bypassCache = false)
        {
            return _parameterRepository.GetValue<string>(parameterType, bypassCache);
        }

        #endregion

        #region services parameters

        /// <summary>
        /// Action to be raised when parameters are changed
        /// </summary>
        public event Action<IParameter[]> ParametersChanged;

        /// <summary>
        /// Sets all the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters array to be set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <param name="bypassWriteToHasp">Bypass the writing to hasp if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetParameters(IParameter[] parameters, bool bypassCache = false, bool bypassWriteToHasp = false)
        {
            // A null or empty array is rejected before anything is read or written.
            if (parameters == null || parameters.Length == 0)
            {
                return ResponseCode.ArgumentInvalid;
            }

            var returnCode = ResponseCode.Success;
            var parametersList = new List<KeyValuePair<ParameterIDs, object>>();

            foreach (var parameter in parameters)
            {
                // The current value is read before the write, only so the log can show old and new
                // values.
                var currentPearameter = _parameterRepository.GetParameter(parameter.ParameterIDs, false);

                // Each parameter is cast below to the concrete class matching its ValueType. A
                // mismatched pair, or an unknown ID, would throw there.
                var responseCode = _parameterRepository.SetParameter(parameter, bypassCache);

                object curVal;
                object newVal;
                switch (parameter.ValueType)
                {
                    case ValueType.Boolean:
                        curVal = ((BooleanParameter)currentPearameter).Value;
                        newVal = ((BooleanParameter)parameter).Value;
                        break;
                    case ValueType.Float:
                        curVal = ((FloatParameter)currentPearameter).Value;
                        newVal = ((FloatParameter)parameter).Value;
                        break;
                    case ValueType.Integer:
                        curVal = ((IntegerParameter)currentPearameter).Value;
                        newVal = ((IntegerParameter)parameter).Value;
                        break;
                    case ValueType.String:
                        curVal = ((StringParameter)currentPearameter).Value;
                        newVal = ((StringParameter)parameter).Value;
                        break;
                    default:
                        curVal = -1;
                        newVal = -1;
                        break;
                }
                UnifiedLogger.Log($"Parameter set: {parameter.Name} current {curVal} new {newVal}");

                // A failed set still lets the other parameters proceed. The last failure code is
                // what gets returned.
                if (responseCode != ResponseCode.Success)
                {
                    returnCode = responseCode;
                    Logger.Log(LogLevel.Information, "Failed to set parameter " + parameter.Name);
                    continue;
                }

                // save parameters to list of new parameters to be added
                parametersList.Add(new KeyValuePair<ParameterIDs, object>(parameter.ParameterIDs, GetValue(parameter)));

                Logger.Log(LogLevel.Information, $"Set database parameter {parameter.Name} current {curVal} with new {newVal}");

                // The dongle copy is written only on a bypassCache (direct database) write. Cached
                // writes reach the dongle later through the Commit*Table methods.
                if (IsBackupToHasp(parameter.ParameterIDs) && bypassCache && !bypassWriteToHasp)
                    HaspDataStorageApi.WriteToHaspParameter(parameter);
            }

            // The event carries the whole input array, including parameters whose set failed.
            ParametersChanged?.RaiseEvent(parameters);

            // Firmware is not written during the Upgrade stage. It receives only parameters that
            // saved successfully.
            if (parametersList.Any() && Printer != null && _upgradeStage != UpgradeStage.Upgrade)
            {
                // SaveParameters runs only after the firmware accepted the values.
                if (Printer.SetParameters(parametersList))
                    Printer.SaveParameters();
            }
            return returnCode;
        }

        /// <summary>
        /// Sets all the specified parameters with the printer values.
        /// </summary>
        /// <param name="parameters">The parameters to be set to the printer's values.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetParametersToPrinterValues(IList<ParameterIDs> parameters, bool bypassCache = false)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return ResponseCode.ArgumentInvalid;
            }

            var returnCode = ResponseCode.Undefined;

            // The lock on Printer serializes request/reply exchanges so that two callers'
            // ParametersReceived handlers cannot consume each other's replies. Printer must be set
            // before calling, because locking on null throws.
            lock (Printer)
            {
                // A fresh event per call keeps one request's reply from releasing another waiter.
                var waitEvent = new AutoResetEvent(false);

                EventHandler<ParameterEventArgs> f = (sender, parametersEvent) =>
                {
                    if (parametersEvent?.Parameters != null && parametersEvent.Parameters.Count > 0)
                    {
                        // Only parameters named in the reply are updated. Requested parameters
                        // that the firmware omits keep their database values.
                        var changedParameters = _parameterRepository.GetParameters(parametersEvent.Parameters.Keys.ToList(), bypassCache);

                        foreach (var parameter in changedParameters)
                        {
                            // A firmware name absent from the reply gives a null value. That value
                            // falls through to the generic SetValue branch and sets nothing.
                            var newValue = parametersEvent.Parameters.FirstOrDefault(i => i.Key == parameter.FwName).Value;

                            // Firmware numbers arrive boxed as long or double. They are narrowed
                            // to int or float so that SetValue routes them to the integer or float
                            // setters.
                            if (newValue is long)
                            {
                                SetValue(parameter.ParameterIDs, Convert.ToInt32(newValue), bypassCache);
                            }
                            else if (newValue is double)
                            {
                                SetValue(parameter.ParameterIDs, Convert.ToSingle(newValue), bypassCache);
                            }
                            else
                            {
                                SetValue(parameter.ParameterIDs, newValue, bypassCache);
                            }

                            Logger.Log(LogLevel.Information, $"Set database parameter {parameter.Name} to printer value {newValue} {parameter.Units}");
                        }

                        // Undefined is returned when the reply is empty or does not arrive within
                        // the timeout. Success means at least one value arrived, not that every
                        // set succeeded.
                        returnCode = ResponseCode.Success;
                    }

                    waitEvent.Set();
                };

                Printer.ParametersReceived += f;

                Printer.GetParameters(parameters);
                // The wait lasts at most 20 s, after which the handler is removed. A reply
                // arriving later finds no handler.
                waitEvent.WaitOne(ParameterReadTimeout);

                // The handler is removed on timeout as well, so it cannot fire on a later request.
                Printer.ParametersReceived -= f;
            }

            return returnCode;
        }

        /// <summary>
        /// Tests all the specified parameters with the printer values.
        /// </summary>
        /// <param name="parameters">The parameters to be set to the printer's values.</param>
        /// <returns> true if the parameters match, false otherwise.</returns>
        public bool AreFwParametersValid(IList<ParameterIDs> parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return false;
            }

            // The result starts false, so no reply or an empty reply reports invalid.
            var returnCode = false;

            lock (Printer)
            {
                var waitEvent = new AutoResetEvent(false);

                EventHandler<ParameterEventArgs> f = (sender, parametersEvent) =>
                {
                    if (parametersEvent?.Parameters != null && parametersEvent.Parameters.Count > 0)
                    {
                        var changedParameters = _parameterRepository.GetParameters(parametersEvent.Parameters.Keys.ToList(), false);
                        var validCount = 0;

                        foreach (var parameter in changedParameters)
                        {
                            var newValue = parametersEvent.Parameters.FirstOrDefault(i => i.Key == parameter.FwName).Value;

                            if (newValue is long)
                            {
                                var parameterCurrentValue = parameter as IIntegerParameter;
                                if (parameterCurrentValue != null)
                                {
                                    var parsedNewValue = Convert.ToInt32(newValue);
                                    // Each in-range integer is counted. The result is true only
                                    // when every checked value passed.
                                    if (parsedNewValue <= parameterCurrentValue.MaxValue && parsedNewValue >= parameterCurrentValue.MinValue)
                                        validCount++;
                                }
                                else
                                {
                                    Logger.Log(LogLevel.Error, $"The parameter {parameter.ParameterIDs} for which you are trying to check validity is not an integer");
                                }
                            }
                            else if (newValue is double)
                            {
                                var parameterCurrentValue = parameter as IFloatParameter;

                                if (parameterCurrentValue != null)
                                {
                                    var parsedNewValue = Convert.ToSingle(newValue);
                                    // The value is rounded to 7 digits before the range check,
                                    // which absorbs float noise from the double-to-float
                                    // conversion.
                                    var doubleParsed = Math.Round(parsedNewValue, 7);
                                    if (doubleParsed <= parameterCurrentValue.MaxValue && doubleParsed >= parameterCurrentValue.MinValue)
                                        validCount++;
                                }
                                else
                                {
                                    Logger.Log(LogLevel.Error, $"The parameter {parameter.ParameterIDs} for which you are trying to check validity is not a float");
                                }
                            }
                            else
                            {
                                // Booleans, strings and unknown values have no range, so they
                                // count as valid.
                                validCount++;
                            }
                        }

                        returnCode = validCount > 0 && validCount == changedParameters.Count();
                    }

                    waitEvent.Set();
                };

                Printer.ParametersReceived += f;

                Printer.GetParameters(parameters);
                waitEvent.WaitOne(ParameterReadTimeout);

                Printer.ParametersReceived -= f;
            }

            return returnCode;
        }

        /// <summary>
        /// Tests the specified parameters for range.
        /// </summary>
        /// <returns> true if the parameters are validated, false otherwise.</returns>
        public bool AreAllDbParametersValid(out KeyValuePair<ParameterIDs, (string, string, string)>[] invalidParams, bool bypassCache = false)
        {
            invalidParams = null;
            var parameters = GetParameters(bypassCache);
            List<KeyValuePair<ParameterIDs, (string, string, string)>> invalidParamsList = new List<KeyValuePair<ParameterIDs, (string, string, string)>>();
            
            foreach (var parameter in parameters)
            {
                switch (parameter.ValueType)
                {
                    case ValueType.Float:
                        var floatParameter = parameter as IFloatParameter;
                        if (floatParameter != null)
                        {
                            // Only float and integer parameters have ranges. Boolean and string
                            // parameters are never reported.
                            if (floatParameter.Value < floatParameter.MinValue || floatParameter.Value > floatParameter.MaxValue)
                            {
                                invalidParamsList.Add(new KeyValuePair<ParameterIDs, (string, string, string)>(parameter.ParameterIDs, (floatParameter.Value.ToString(), floatParameter.MinValue.ToString(), floatParameter.MaxValue.ToString())));
                                Logger.Log(LogLevel.Error , $"DB Parameter {parameter.ParameterIDs} is not in range: DB value = {floatParameter.Value}, range = [{floatParameter.MinValue},{floatParameter.MaxValue}]]");
                            }
                        }
                        break;
                    case ValueType.Integer:
                        var integerParameter = parameter as IIntegerParameter;
                        if (integerParameter != null)
                        {
                            if (integerParameter.Value < integerParameter.MinValue || integerParameter.Value > integerParameter.MaxValue)
                            {
                                invalidParamsList.Add(new KeyValuePair<ParameterIDs, (string, string, string)>(parameter.ParameterIDs, (integerParameter.Value.ToString(), integerParameter.MinValue.ToString(), integerParameter.MaxValue.ToString())));
                                Logger.Log(LogLevel.Error, $"DB Parameter {parameter.ParameterIDs} is not in range: DB value = {integerParameter.Value}, range = [{integerParameter.MinValue},{integerParameter.MaxValue}]]");
                            }
                        }
                        break;
                    case ValueType.Boolean:
                        break;
                    case ValueType.String:
                        break;
                }
            }

            if (invalidParamsList.Count > 0)
            {
                // invalidParams stays null when all values are in range. The return value is
                // derived from that null.
                invalidParams = invalidParamsList.ToArray();
            }
            return invalidParams == null;
        }

        /// <summary>
        /// Gets all the specified parameters from printer firmware.
        /// </summary>
        /// <param name="parameters">The requested list of parameters to get.</param>
        /// <returns> The firmware values of the requested parameters, null otherwise.</returns>
        public Tuple<ParameterIDs, object>[] GetFwParameters(IList<ParameterIDs> parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                // Null means nothing was requested. An empty array means a request was made but no
                // reply or no matches arrived in time.
                return null;
            }

            // List of all the parameters and their values read from the firmware
            var fwParametersList = new List<Tuple<ParameterIDs, object>>();

            lock (Printer)
            {
                var waitEvent = new AutoResetEvent(false);

                EventHandler<ParameterEventArgs> f = (sender, parametersEvent) =>
                {
                    if (parametersEvent?.Parameters != null && parametersEvent.Parameters.Count > 0)
                    {
                        var changedParameters = _parameterRepository.GetParameters(parametersEvent.Parameters.Keys.ToList(), false);
                        foreach (var parameter in changedParameters)
                        {
                            var printerParameter = parametersEvent.Parameters.FirstOrDefault(i => i.Key == parameter.FwName);

                            // The comparison with default(KeyValuePair) detects that
                            // FirstOrDefault found no entry with this firmware name, so only names
                            // present in the reply are returned.
                            if (!default(KeyValuePair<string, object>).Equals(printerParameter))
                            {
                                var value = printerParameter.Value;

                                // Add the new details to the list:
                                fwParametersList.Add(new Tuple<ParameterIDs, object>(parameter.ParameterIDs, value));
                            }
                        }
                    }

                    waitEvent.Set();
                };

                Printer.ParametersReceived += f;

                Printer.GetParameters(parameters);
                waitEvent.WaitOne(ParameterReadTimeout);

                Printer.ParametersReceived -= f;
            }

            // Parameters not answered within the timeout are simply missing from the result.
            // Callers compare only what came back.
            return fwParametersList.ToArray();
        }

        /// <summary>
        /// Tests all the specified parameters with backup to HASP to match the values with default db
        /// </summary>
        /// <returns> true if the parameters match, false otherwise.</returns>
        public bool AreAllParametersWithBackupToHaspEqualToDefault()
        {
            IParameter[] parameters = GetParametersBackupToHasp();
            IParameter[] defaultParameters = GetDefaultParametersBackupToHasp();
            // Default parameters are indexed by ID. Duplicate IDs in the default database would
            // throw here.
            var defaultParametersDictionary = defaultParameters.ToDictionary(param => param.ParameterIDs);
            foreach (IParameter parameter in parameters)
            {
                IParameter param;
                // A parameter missing from the default database is logged and skipped. It does not
                // make the result false.
                if (!defaultParametersDictionary.TryGetValue(parameter.ParameterIDs, out param))
                {
                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Parameter {parameter.ParameterIDs} is not found in Default DB.");
                    continue;
                }
                switch (parameter.ValueType)
                {
                    case ValueType.Boolean:
                        if (((BooleanParameter)parameter).Value != ((BooleanParameter)param).Value)
                        {
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {parameter.ParameterIDs} has different value than the value in Default DB: current DB value = {GetValue(parameter).ToString()}, value in Default DB = {GetValue(param).ToString()}");
                            // The first difference found returns false, so later parameters are
                            // not checked or logged.
                            return false;
                        }
                        break;
                    case ValueType.Float:
                        // Floats count as equal within 5-digit precision, which is the same
                        // tolerance as the firmware comparisons.
                        if (!((FloatParameter)parameter).Value.Equals5DigitPrecision(((FloatParameter)param).Value))
                        {
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {parameter.ParameterIDs} has different value than the value in Default DB: current DB value = {GetValue(parameter).ToString()}, value in Default DB = {GetValue(param).ToString()}");
                            return false;
                        }
                        break;
                    case ValueType.Integer:
                        if (((IntegerParameter)parameter).Value != ((IntegerParameter)param).Value)
                        {
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {parameter.ParameterIDs} has different value than the value in Default DB: current DB value = {GetValue(parameter).ToString()}, value in Default DB = {GetValue(param).ToString()}");
                            return false;
                        }
                        break;
                    case ValueType.String:
                        if (((StringParameter)parameter).Value != ((StringParameter)param).Value)
                        {
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {parameter.ParameterIDs} has different value than the value in Default DB: current DB value = {GetValue(parameter).ToString()}, value in Default DB = {GetValue(param).ToString()}");
                            return false;
                        }
                        break;
                }
            }
            return true;
        }
        #endregion

        #region value parameters

        /// <summary>
        /// Action to be raised whenever a parameter value is changed.
        /// </summary>
        public event Action<ParameterValueChangedEventArgs> ParameterValueChanged;

        /// <summary>
        /// Sets the parameter value with the actual value.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <param name="bypassWriteToHasp">Bypass the writing to hasp if true.</param> 
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetValue(ParameterIDs parameterType, object value, bool bypassCache = false, bool bypassWriteToHasp = false)
        {
            // Types other than integer, floating, bool or string are left unset and return
            // ArgumentInvalid.
            var returnCode = ResponseCode.ArgumentInvalid;

            if (value is byte || value is sbyte || value is short || value is ushort || value is int ||
                    value is uint || value is long || value is ulong)
            {
                // Any integral type is narrowed to int through its text form.
                int.TryParse(value.ToString(), out int intValue);
                int prevIntValue = GetIntegerValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevIntValue} to {intValue}");
                returnCode = SetIntegerValue(parameterType, intValue, bypassCache);
            }
            else if (value is float || value is double)
            {
                float.TryParse(value.ToString(), out float floatValue);
                float prevFloatValue = GetFloatValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevFloatValue} to {floatValue}");
                returnCode = SetFloatValue(parameterType, floatValue, bypassCache);
            }
            else if (value is bool)
            {
                bool prevBoolValue = GetBooleanValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevBoolValue} to {(bool)value}");
                returnCode = SetBooleanValue(parameterType, (bool)value, bypassCache);
            }
            else if (value is string)
            {
                string prevStrValue = GetStringValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevStrValue} to {(string)value}");
                returnCode = SetStringValue(parameterType, (string)value, bypassCache);
            }

            // The event fires whatever the outcome, including ArgumentInvalid, with the raw value
            // passed in.
            ParameterValueChanged?.RaiseEvent(new ParameterValueChangedEventArgs(parameterType, value));

            // When a dongle backup happens, its result replaces the database result in the return
            // value.
            if (returnCode == ResponseCode.Success && IsBackupToHasp(parameterType) && bypassCache && !bypassWriteToHasp)
            {
                var parameter = _parameterRepository.GetParameter(parameterType, true);
                if (parameter != null)
                    return HaspDataStorageApi.WriteToHaspParameter(parameter);
            }
            return returnCode;
        }

        /// <summary>
        /// Sets the parameter value with the actual value.<br/>
        /// Note: This method used for range parameters only
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="values">The actual values {value, defaultValue, minValue, maxValue} to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <param name="bypassWriteToHasp">Bypass the writing to hasp if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetAllValues(ParameterIDs parameterType, (object, object, object, object) values, bool bypassCache = false, bool bypassWriteToHasp = false)
        {
            var returnCode = ResponseCode.ArgumentInvalid;

            // The value's type (Item1) selects the setter. Numeric default, min and max items are
            // converted to the setter's type; bool and string items are cast directly.
            if (values.Item1 is byte || values.Item1 is sbyte || values.Item1 is short || values.Item1 is ushort || values.Item1 is int ||
                    values.Item1 is uint || values.Item1 is long || values.Item1 is ulong)
            {
                int.TryParse(values.Item1.ToString(), out int intValue);
                int prevIntValue = GetIntegerValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevIntValue} to {intValue}");
                returnCode = SetIntegerValue(parameterType, (intValue, values.Item2 == null ? (int?)null : Convert.ToInt32(values.Item2), values.Item3 == null ? (int?)null : Convert.ToInt32(values.Item3), values.Item4 == null ? (int?)null : Convert.ToInt32(values.Item4)), bypassCache);
            }
            else if (values.Item1 is float || values.Item1 is double)
            {
                float.TryParse(values.Item1.ToString(), out float floatValue);
                float prevFloatValue = GetFloatValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevFloatValue} to {floatValue}");
                returnCode = SetFloatValue(parameterType, (Convert.ToSingle(values.Item1), values.Item2 == null ? (float?)null : Convert.ToSingle(values.Item2), values.Item3 == null ? (float?)null : Convert.ToSingle(values.Item3), values.Item4 == null ? (float?)null : Convert.ToSingle(values.Item4)), bypassCache);
            }
            else if (values.Item1 is bool)
            {
                bool prevBoolValue = GetBooleanValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevBoolValue} to {(bool)values.Item1}");
                returnCode = SetBooleanValue(parameterType, ((bool)values.Item1, (bool?)values.Item2, (bool?)values.Item3, (bool?)values.Item4), bypassCache);
            }
            else if (values.Item1 is string)
            {
                string prevStrValue = GetStringValue(parameterType);
                UnifiedLogger.Log($"Parameter change: {parameterType} from {prevStrValue} to {(string)values.Item1}");
                // String parameters have no range, so only value and default are passed.
                returnCode = SetStringValue(parameterType, ((string)values.Item1, (string)values.Item2), bypassCache);
            }


            // This follows the same dongle rule as SetValue, but no ParameterValueChanged event is
            // raised here.
            if (returnCode == ResponseCode.Success && IsBackupToHasp(parameterType) && bypassCache && !bypassWriteToHasp)
            {
                var parameter = _parameterRepository.GetParameter(parameterType, true);
                if (parameter != null)
                    return HaspDataStorageApi.WriteToHaspParameter(parameter);
            }
            return returnCode;
        }

        /// <summary>
        /// Sets the integer parameter value with the actual value.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetIntegerValue(ParameterIDs parameterType, int value, bool bypassCache = false)
        {
            return _parameterRepository.SetIntegerValue(parameterType, value, bypassCache);
        }

        /// <summary>
        /// Sets the float parameter value with the actual value.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetFloatValue(ParameterIDs parameterType, float value, bool bypassCache = false)
        {
            return _parameterRepository.SetFloatValue(parameterType, value, bypassCache);
        }

        /// <summary>
        /// Sets the boolean parameter value with the actual value.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetBooleanValue(ParameterIDs parameterType, bool value, bool bypassCache = false)
        {
            return _parameterRepository.SetBooleanValue(parameterType, value, bypassCache);
        }

        /// <summary>
        /// Sets the string parameter value with the actual value.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetStringValue(ParameterIDs parameterType, string value, bool bypassCache = false)
        {
            return _parameterRepository.SetStringValue(parameterType, value, bypassCache);
        }

        /// <summary>
        /// Sets the integer parameter value with the actual value.<br/>
        /// Note: This method used for range parameters only.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="values">The actual values {value, defaultValue, minValue, maxValue} to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetIntegerValue(ParameterIDs parameterType, (int, int?, int?, int?) values, bool bypassCache = false)
        {
            return _parameterRepository.SetIntegerValue(parameterType, values, bypassCache);
        }

        /// <summary>
        /// Sets the float parameter value with the actual value.<br/>
        /// Note: This method used for range parameters only.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="values">The actual values {value, defaultValue, minValue, maxValue} to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetFloatValue(ParameterIDs parameterType, (float, float?, float?, float?) values, bool bypassCache = false)
        {
            return _parameterRepository.SetFloatValue(parameterType, values, bypassCache);
        }

        /// <summary>
        /// Sets the boolean parameter value with the actual value.<br/>
        /// Note: This method used for range parameters only.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="values">The actual values {value, defaultValue, minValue, maxValue} to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetBooleanValue(ParameterIDs parameterType, (bool, bool?, bool?, bool?) values, bool bypassCache = false)
        {
            return _parameterRepository.SetBooleanValue(parameterType, values, bypassCache);
        }

        /// <summary>
        /// Sets the string parameter value with the actual value.<br/>
        /// Note: This method used for range parameters only.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <param name="values">The actual values {value, defaultValue} to set.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetStringValue(ParameterIDs parameterType, (string, string) values, bool bypassCache = false)
        {
            return _parameterRepository.SetStringValue(parameterType, values, bypassCache);
        }

        #endregion

        #region repository


        /// <summary>
        /// Gets the parameter count.
        /// </summary>
        /// <returns>A number that represents the total number of parameters.</returns>
        public int GetParameterCount()
        {
            return _parameterRepository.GetNumberOfParameters();
        }

        /// <summary>
        /// Gets a list of all the parameter names.
        /// </summary>
        /// <returns>A list of strings.</returns>
        public IList<string> GetParameterNames()
        {
            return _parameterRepository.GetParameterNames();
        }

        /// <summary>
        /// Get all the parameters with Backup to Hasp
        /// </summary>
        /// <returns> A list of all parameters with backup to hasp </returns>
        public IParameter[] GetParametersBackupToHasp()
        {
            return _parameterRepository.GetParametersBackupToHasp();
        }

        /// <summary>
        /// Get all the parameters with Backup to Hasp from default db
        /// </summary>
        /// <returns> A list of all parameters with backup to hasp </returns>
        public IParameter[] GetDefaultParametersBackupToHasp()
        {
            return _defaultParameterRepository.GetParametersBackupToHasp();
        }

        /// <summary>
        /// Get all the parameters from default db
        /// </summary>
        /// <returns> A list of all parameters in default db </returns>
        public IParameter[] GetDefaultParameters()
        {
            return _defaultParameterRepository.GetParameters();
        }

        /// <summary>
        /// Gets the last N changes of a parameter value.
        /// </summary>
        /// <param name="parameterType">The parameter type to set.</param>
        /// <returns>A list of <see cref="ParametersHistory"/>.</returns>
        public ParametersHistory[] GetHistory(ParameterIDs parameterType)
        {
            return _parameterRepository.GetHistory(parameterType);
        }


        /// <summary>
        /// Updates the parameters' FW with the db values.
        /// </summary>
        /// <returns> 0 if success, error code - otherwise.</returns>
        public ResponseCode UpdateFwWithDbParameters()
        {
            Logger.Log(LogLevel.Information, " Update FW With Db Parameters.");
            var returnCode = ResponseCode.Success;
            var parametersList = new List<KeyValuePair<ParameterIDs, object>>();

            // Every firmware-backed parameter is pushed, even those already equal. See
            // UpdateFwWithDbParametersIfDifferentValues for the diffing variant.
            var parameters = _parameterRepository.GetDbFWParameters(false);

            foreach (var parameter in parameters)
            {
                // save parameters to list of new parameters to be added
                parametersList.Add(new KeyValuePair<ParameterIDs, object>(parameter.ParameterIDs, GetValue(parameter)));

                Logger.Log(LogLevel.Information, "Set database parameter " + parameter.Name + " ");
            }

            if (parametersList.Any() && Printer != null)
            {
                if (Printer.SetParameters(parametersList))
                    Printer.SaveParameters();
            }

            // This always reports Success. The outcome of the firmware write is not reflected.
            return returnCode;
        }

        /// <summary>
        /// Updates the parameters' FW with the db values if their values are different from the ones that exist in FW.
        /// </summary>
        /// <returns>  true if there were different values, false otherwise. </returns>
        public bool UpdateFwWithDbParametersIfDifferentValues(out bool isRestartNeeded, bool bypassCache = false)
        {
            // By default the return code from this function is fail (no updates/no parameters to update): 
            bool returnCode = false;
            isRestartNeeded = false;
            //Success if different parameters have been found in FW, but it doesn't mean that they've been upadated successfully as well
            var parametersList = new List<KeyValuePair<ParameterIDs, object>>();

            var parameters = _parameterRepository.GetDbFWParameters(bypassCache);
            // Nothing to compare returns false with isRestartNeeded false. The firmware is not
            // contacted.
            if (parameters == null || parameters.Count() == 0)
                return returnCode;

            // ToDictionary throws if the repository returns two entries with the same
            // ParameterIDs.
            var parametersDictionary = parameters.ToDictionary(param => param.ParameterIDs);

            // Get the list of all the paraneters from the firmware:
            Tuple<ParameterIDs, object>[] AllFwParameters = GetFwParameters(parameters.Select(i => i.ParameterIDs).ToList());

            // No firmware reply within the timeout is treated as "no differences". Nothing is
            // written.
            if (AllFwParameters == null || AllFwParameters.Count() == 0)
                return returnCode;

            // Loop fw parameters and check the corresponding ones in DB:
            foreach (var dbParameter in AllFwParameters)
            {
                IParameter param;
                if (!parametersDictionary.TryGetValue(dbParameter.Item1, out param))
                {
                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Parameter {dbParameter.Item1} is not found in DB.");
                    continue;
                }
                // The firmware value is converted to the database type before comparing. Floats
                // count as equal within 5-digit precision, so rounding noise does not trigger a
                // write.
                switch (param.ValueType)
                {
                    case ValueType.Boolean:
                        if (((BooleanParameter)param).Value != Convert.ToBoolean(dbParameter.Item2))
                        {
                            // The database value is the one sent, so the database wins every
                            // mismatch.
                            parametersList.Add(new KeyValuePair<ParameterIDs, object>(param.ParameterIDs, GetValue(param)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"Parameter {param.ParameterIDs} will be changed in FW from {Convert.ToBoolean(dbParameter.Item2)} to {GetValue(param)}");
                        }
                        break;
                    case ValueType.Float:
                        if (!((FloatParameter)param).Value.Equals5DigitPrecision(Convert.ToSingle(dbParameter.Item2)))
                        {
                            parametersList.Add(new KeyValuePair<ParameterIDs, object>(param.ParameterIDs, GetValue(param)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"Parameter {param.ParameterIDs} will be changed in FW from {Convert.ToSingle(dbParameter.Item2)} to {GetValue(param)}");
                        }
                        break;
                    case ValueType.Integer:
                        if (((IntegerParameter)param).Value != Convert.ToInt32(dbParameter.Item2))
                        {
                            parametersList.Add(new KeyValuePair<ParameterIDs, object>(param.ParameterIDs, GetValue(param)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"Parameter {param.ParameterIDs} will be changed in FW from {Convert.ToInt32(dbParameter.Item2)} to {GetValue(param)}");
                        }
                        break;
                    case ValueType.String:
                        if (((StringParameter)param).Value != Convert.ToString(dbParameter.Item2))
                        {
                            parametersList.Add(new KeyValuePair<ParameterIDs, object>(param.ParameterIDs, GetValue(param)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"Parameter {param.ParameterIDs} will be changed in FW from {Convert.ToString(dbParameter.Item2)} to {GetValue(param)}");
                        }
                        break;
                }
            }

            // Only the different ones have been added to parametersList and will be sent to fw:
            if (parametersList.Any() && Printer != null)
            {
                if (Printer.SetParameters(parametersList))
                {
                    Printer.SaveParameters();
                    // A restart is requested only when at least one changed parameter is outside
                    // _ignoreParamsList. If only ignored parameters changed, they are written
                    // without a restart.
                    if (parametersList.Any(p => !_ignoreParamsList.Contains(p.Key)))
                        isRestartNeeded = true;
                    // True means the firmware accepted the batch. A rejected SetParameters leaves
                    // the result false even though differences were found.
                    returnCode = true;
                }
            }

            return returnCode;
        }

        /// <summary>
        /// Checks if all the parameters in fw are compatiable with db values.
        /// </summary>
        /// <returns> mismatched parameters.</returns>
        public bool AreAllFwParametersEqualToDbValues(out KeyValuePair<ParameterIDs, (string, string)>[] fwDifferentParams, bool bypassCache = false)
        {
            // Different params result
            fwDifferentParams = null;

            //success if there were no different parameters
            var parametersList = new List<KeyValuePair<ParameterIDs, (string, string)>>();

            var parameters = _parameterRepository.GetDbFWParameters(bypassCache);
            // False here means the comparison could not run, not that a mismatch exists.
            // fwDifferentParams stays null in that case.
            if (parameters == null || parameters.Count() == 0)
                return false;

            var parametersDictionary = parameters.ToDictionary(param => param.ParameterIDs);

            // Get the list of all the paraneters from the firmware:
            Tuple<ParameterIDs, object>[] AllFwParameters = GetFwParameters(parameters.Select(i => i.ParameterIDs).ToList());

            if (AllFwParameters == null || AllFwParameters.Count() == 0)
                return false;

            // Loop fw parameters and get the corresponding ones in DB:
            foreach (var dbParameter in AllFwParameters)
            {
                // Ignored parameters never count as mismatches. This matches their treatment in
                // UpdateFwWithDbParametersIfDifferentValues.
                if (_ignoreParamsList.Contains(dbParameter.Item1))
                {
                    continue;
                }
                IParameter param;
                if (!parametersDictionary.TryGetValue(dbParameter.Item1, out param))
                {
                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Parameter {dbParameter.Item1} is not found in DB.");
                    continue;
                }

                switch (param.ValueType)
                {
                    case ValueType.Boolean:
                        if (((BooleanParameter)param).Value != Convert.ToBoolean(dbParameter.Item2))
                        {
                            var paramValue = GetValue(param).ToString();
                            var dbParamValue = Convert.ToBoolean(dbParameter.Item2).ToString();
                            // Each entry is (database value, firmware value) as strings, for
                            // display and logging.
                            parametersList.Add(new KeyValuePair<ParameterIDs, (string, string)>(param.ParameterIDs, (paramValue, dbParamValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {param.ParameterIDs} has different value in FW: DB value = {paramValue}, FW value = {dbParamValue}");
                        }
                        break;
                    case ValueType.Float:
                        if (!((FloatParameter)param).Value.Equals5DigitPrecision(Convert.ToSingle(dbParameter.Item2)))
                        {
                            var paramValue = GetValue(param).ToString();
                            var dbParamValue = Convert.ToSingle(dbParameter.Item2).ToString();
                            parametersList.Add(new KeyValuePair<ParameterIDs, (string, string)>(param.ParameterIDs, (paramValue, dbParamValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {param.ParameterIDs} has different value in FW: DB value = {paramValue}, FW value = {dbParamValue}");
                        }
                        break;
                    case ValueType.Integer:
                        if (((IntegerParameter)param).Value != Convert.ToInt32(dbParameter.Item2))
                        {
                            var paramValue = GetValue(param).ToString();
                            var dbParamValue = Convert.ToInt32(dbParameter.Item2).ToString();
                            parametersList.Add(new KeyValuePair<ParameterIDs, (string, string)>(param.ParameterIDs, (paramValue, dbParamValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {param.ParameterIDs} has different value in FW: DB value = {paramValue}, FW value = {dbParamValue}");
                        }
                        break;
                    case ValueType.String:
                        if (((StringParameter)param).Value != Convert.ToString(dbParameter.Item2))
                        {
                            var paramValue = GetValue(param).ToString();
                            var dbParamValue = Convert.ToString(dbParameter.Item2);
                            parametersList.Add(new KeyValuePair<ParameterIDs, (string, string)>(param.ParameterIDs, (paramValue, dbParamValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"DB Parameter {param.ParameterIDs} has different value in FW: DB value = {paramValue}, FW value = {dbParamValue}");
                        }
                        break;
                }
            }

            // Only the different ones have been added to parametersList:
            if (parametersList.Count > 0)
                fwDifferentParams = parametersList.ToArray();

            // True only when the comparison ran and found no difference. fwDifferentParams is then
            // null.
            return fwDifferentParams == null;
        }

        /// <summary>
        /// Checks if all the specified parameters have the same default values.
        /// </summary>
        /// <returns> different params (database values) if found, null otherwise.</returns>
        public bool CheckIfAllParametersEqualToDefaultValues(ParameterIDs[] dbParametersIds, out KeyValuePair<ParameterIDs, (string, string)>[] differentParams, bool bypassCache = false)
        {
            differentParams = null;
            if (dbParametersIds == null || dbParametersIds.Count() == 0)
                return false;

            // IDs unknown to the repository are dropped here. Missing IDs are not reported as
            // differences.
            var parameters = GetParameters(dbParametersIds, false);
            if (parameters == null || parameters.Count() == 0)
                return false;

            var defaultParameters = GetDefaultParameters();
            if (defaultParameters == null || defaultParameters.Count() == 0)
                return false;

            List<KeyValuePair<ParameterIDs, (string, string)>> differentParamsList = new List<KeyValuePair<ParameterIDs, (string, string)>>();
            foreach (var dbParameter in parameters)
            {
                // A linear search of the default set for each parameter. A parameter absent from
                // the defaults is logged and skipped.
                var currDefaultParameter = defaultParameters.FirstOrDefault(defaultParameter => defaultParameter.ParameterIDs == dbParameter.ParameterIDs);
                if (currDefaultParameter == null)
                {
                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Parameter {dbParameter.ParameterIDs} is not found in Default DB.");
                    continue;
                }
                switch (dbParameter.ValueType)
                {
                    case ValueType.Boolean:
                        if (((BooleanParameter)dbParameter).Value != ((BooleanParameter)currDefaultParameter).Value)
                        {
                            var dbValue = GetValue(dbParameter).ToString();
                            var defaultValue = GetValue(currDefaultParameter).ToString();
                            differentParamsList.Add(new KeyValuePair<ParameterIDs, (string, string)>(dbParameter.ParameterIDs, (dbValue, defaultValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"The value of DB Parameter {dbParameter.ParameterIDs} is different from the default: DB value = {dbValue}, default value = {defaultValue}");
                        }
                        break;
                    case ValueType.Float:
                        if (!((FloatParameter)dbParameter).Value.Equals5DigitPrecision(((FloatParameter)currDefaultParameter).Value))
                        {
                            var dbValue = GetValue(dbParameter).ToString();
                            var defaultValue = GetValue(currDefaultParameter).ToString();
                            differentParamsList.Add(new KeyValuePair<ParameterIDs, (string, string)>(dbParameter.ParameterIDs, (dbValue, defaultValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"The value of DB Parameter {dbParameter.ParameterIDs} is different from the default: DB value = {dbValue}, default value = {defaultValue}");
                        }
                        break;
                    case ValueType.Integer:
                        if (((IntegerParameter)dbParameter).Value != ((IntegerParameter)currDefaultParameter).Value)
                        {
                            var dbValue = GetValue(dbParameter).ToString();
                            var defaultValue = GetValue(currDefaultParameter).ToString();
                            differentParamsList.Add(new KeyValuePair<ParameterIDs, (string, string)>(dbParameter.ParameterIDs, (dbValue, defaultValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"The value of DB Parameter {dbParameter.ParameterIDs} is different from the default: DB value = {dbValue}, default value = {defaultValue}");
                        }
                        break;
                    case ValueType.String:
                        if (((StringParameter)dbParameter).Value != ((StringParameter)currDefaultParameter).Value)
                        {
                            var dbValue = GetValue(dbParameter).ToString();
                            var defaultValue = GetValue(currDefaultParameter).ToString();
                            differentParamsList.Add(new KeyValuePair<ParameterIDs, (string, string)>(dbParameter.ParameterIDs, (dbValue, defaultValue)));
                            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Information, $"The value of DB Parameter {dbParameter.ParameterIDs} is different from the default: DB value = {dbValue}, default value = {defaultValue}");
                        }
                        break;
                }
            }

            if (differentParamsList.Count > 0)
                differentParams = differentParamsList.ToArray();

            // True when no checked parameter differs. False can also mean that the input or either
            // database was empty, with differentParams null.
            return differentParams == null;
        }

        /// <summary>
        /// Gets all the printer parameters.
        /// </summary>
        /// <returns>The parameters of the printer.</returns>
        public IParameter[] GetPrinterParameters()
        {
            // Register as a printer client that will get the printer parameters:
            Printer.RegisterToPrinterClients(this);
            // The reply comes back through UpdateParameterReceive, not an event. Registering first
            // ensures that this object receives it.
            Printer.GetAllParameters();

            // The shared auto-reset event is set by OnUpdateParameterReceive. After the 20 s
            // timeout, the buffer is still null unless a reply arrived.
            _parameterWaitEvent.WaitOne(ParameterReadTimeout);

            if (_printerParametersBuffer != null)
            {
                var parametersList = new List<IParameter>();
                foreach (var printerParam in _printerParametersBuffer)
                {
                    // These are separate if checks, not else-if. A type implementing two
                    // interfaces would be copied twice.
                    if (printerParam is IFloatParameter)
                    {
                        var fpRepoParam = printerParam as FloatParameter;
                        parametersList.Add(new FloatParameter(fpRepoParam));
                    }
                    if (printerParam is IIntegerParameter)
                    {
                        var ipRepoParam = printerParam as IntegerParameter;
                        parametersList.Add(new IntegerParameter(ipRepoParam));
                    }
                    if (printerParam is IBooleanParameter)
                    {
                        var ipRepoParam = printerParam as BooleanParameter;
                        parametersList.Add(new BooleanParameter(ipRepoParam));
                    }
                    if (printerParam is IStringParameter)
                    {
                        var ipRepoParam = printerParam as StringParameter;
                        parametersList.Add(new StringParameter(ipRepoParam));
                    }
                }
                // The buffer is cleared so that the next call cannot return stale data from this
                // reply.
                _printerParametersBuffer = null;
                return parametersList.ToArray();
            }
            else
                return null;
        }

        /// <summary>
        /// Update one or more parameter value
        /// </summary>
        /// <param name="values">new values</param>
        public override void UpdateParameterReceive(IReadOnlyDictionary<string, object> values)
        {
            ManagerArgsParameterReceive args = new ManagerArgsParameterReceive(values);
            Action<ManagerArgsBase> eventMethod = OnUpdateParameterReceive;

            // The reply is handled on the executer's single queue rather than the caller's thread.
            // Replies are therefore processed one at a time and in order.
            _managerExecuter.AddEventToQueue(
                                             (int)ManagerQueues.GeneralMessageQueue,
                                             args,
                                             eventMethod);
        }

        /// <summary>
        /// update the request values based on the parameters that returned from the printer
        /// </summary>
        /// <param name="args">new values</param>
        private void OnUpdateParameterReceive(ManagerArgsBase args)
        {
            var parameterArgs = args as ManagerArgsParameterReceive;

            if (parameterArgs == null)
            {
                Logger.Log(LogLevel.Error, $"got arguments as {args.GetType()}");

                return;
            }

            IReadOnlyDictionary<string, object> parameters = parameterArgs.Value;

            // The registration is one-shot: the first reply unregisters this object, so later
            // broadcasts do not overwrite the buffer.
            Printer.RemoveFromPrinterClients(this);

            if (parameters != null && parameters.Count > 0)
            {
                _printerParametersBuffer = _parameterRepository.GetParameters(parameters.Keys.ToList(), false);
            }

            // This is set even when the reply was empty, so GetPrinterParameters stops waiting and
            // returns null.
            _parameterWaitEvent.Set();
        }

        /// <summary>
        /// update machineConfiguration according to parameter values
        /// </summary>
        public void UpdateMachineConfiguration(Dictionary<ParameterIDs, (object, object, object, object)> paramsDict)
        {
            foreach (var parameterExistingValue in paramsDict)
            {
                Logger.Log(LogLevel.Information, $"Upgrade machine configuration parameter {parameterExistingValue.Key} value = {parameterExistingValue.Value.Item1}, defaultValue = {parameterExistingValue.Value.Item2}, minValue = {parameterExistingValue.Value.Item3}, maxValue = {parameterExistingValue.Value.Item4}");
                // Values go straight to the database with bypassCache, and the dongle copy follows
                // the same rule as SetAllValues.
                SetAllValues(parameterExistingValue.Key, parameterExistingValue.Value, bypassCache: true);
            }
        }

        #endregion

        #region counter

        /// <summary>
        /// Gets a <see cref="ICounter"/> according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>An <see cref="ICounter"/> instance.</returns>
        public ICounter GetCounter(CounterIDs counterType)
        {
            return _parameterRepository.GetCounter(counterType);
        }

        /// <summary>
        /// Gets a <see cref="ICounterValue"/> according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>An <see cref="ICounterValue"/> instance.</returns>
        public ICounterValue GetCounterValue(CounterIDs counterType)
        {
            return _parameterRepository.GetCounterValue(counterType);
        }

        /// <summary>
        /// Gets all the available counters.
        /// </summary>
        /// <returns>An array of <see cref="ICounter"/>.</returns>
        public ICounter[] GetCounters()
        {
            return _parameterRepository.GetCounters();
        }

        public ICounter[] GetCountersAccordingWizardName(string wizardName)
        {
            return _parameterRepository.GetCountersAccordingWizardName(wizardName);
        }

        /// <summary>
        /// Gets all the available counters.
        /// </summary>
        /// <returns>An array of <see cref="ICounterValue"/>.</returns>
        public ICounterValue[] GetCounterValues()
        {
            return _parameterRepository.GetCounterValues();
        }

        /// <summary>
        /// Gets all the available counters according to a category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>An array of <see cref="ICounter"/>.</returns>
        public ICounter[] GetCounters(CountersCategory category)
        {
            return _parameterRepository.GetCounters(category);
        }

        /// <summary>
        /// Gets all the available counters according to a category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>An array of <see cref="ICounterValue"/>.</returns>
        public ICounterValue[] GetCounterValues(CountersCategory category)
        {
            return _parameterRepository.GetCounterValues(category);
        }

        /// <summary>
        /// Gets a list of counters.
        /// </summary>
        /// <param name="counterTypes">The counter types list.</param>
        /// <returns>An array of <see cref="ICounter"/>.</returns>
        public ICounter[] GetCounters(IList<CounterIDs> counterTypes)
        {
            var counters = new List<ICounter>();
            foreach (var counterType in counterTypes)
            {
                var counter = _parameterRepository.GetCounter(counterType);

                if (counter != null)
                {
                    counters.Add(counter);
                }
            }
            return counters.ToArray();
        }

        /// <summary>
        /// Gets a list of counters.
        /// </summary>
        /// <param name="counterTypes">The counter type list.</param>
        /// <returns>An array of <see cref="ICounterValue"/>.</returns>
        public ICounterValue[] GetCounterValues(IList<CounterIDs> counterTypes)
        {
            var counters = new List<ICounterValue>();
            foreach (var counterType in counterTypes)
            {
                var counter = _parameterRepository.GetCounterValue(counterType);

                if (counter != null)
                {
                    counters.Add(counter);
                }
            }
            return counters.ToArray();
        }

        /// <summary>
        /// Gets all the available counters according to a category.
        /// </summary>
        /// <param name="category">The counter category.</param>
        /// <param name="subCategory">The counter subcategory.</param>
        /// <returns>An array of <see cref="ICounter"/>.</returns>
        public ICounter[] GetCounters(CountersCategory category, CountersSubCategory subCategory)
        {
            return _parameterRepository.GetCounters(category, subCategory);
        }

        /// <summary>
        /// Gets all the available counters according to a category.
        /// </summary>
        /// <param name="category">The counter category.</param>
        /// <param name="subCategory">The counter subcategory.</param>
        /// <returns>An array of <see cref="ICounterValue"/>.</returns>
        public ICounterValue[] GetCounterValues(CountersCategory category, CountersSubCategory subCategory)
        {
            return _parameterRepository.GetCounterValues(category, subCategory);
        }

        /// <summary>
        /// Gets a value according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>An actual value.</returns>
        public object GetCountersThreshold(CounterIDs counterType)
        {
            var counter = _parameterRepository.GetCounter(counterType);

            return GetCountersThreshold(counter);
        }

        /// <summary>
        /// Gets a value according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>An actual value.</returns>
        public object GetCountersValue(CounterIDs counterType)
        {
            var counter = _parameterRepository.GetCounter(counterType);

            return GetCountersValue(counter);
        }

        /// <summary>
        /// Gets the threshold of a counter.
        /// </summary>
        /// <param name="counter">The counter.</param>
        /// <returns>The threshold.</returns>
        public object GetCountersThreshold(ICounter counter)
        {
            return counter.Threshold;
        }

        /// <summary>
        /// Gets the actual value of a counter, read through the interface of its value type.
        /// </summary>
        /// <param name="counter">The counter.</param>
        /// <returns>An actual value; null for an unknown value type.</returns>
        public object GetCountersValue(ICounter counter)
        {
            switch (counter.ValueType)
            {
                case ValueType.Boolean:
                    return ((IBooleanCounter)counter).Value;
                case ValueType.Float:
                    return ((IFloatCounter)counter).Value;
                case ValueType.Integer:
                    return ((IIntegerCounter)counter).Value;
                case ValueType.String:
                    return ((IStringCounter)counter).Value;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets a integer value according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>An integer value.</returns>
        public int GetIntegerCountersValue(CounterIDs counterType)
        {
            return _parameterRepository.GetCountersValue<int>(counterType);
        }

        /// <summary>
        /// Gets a float value according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>A float value.</returns>
        public float GetFloatCountersValue(CounterIDs counterType)
        {
            return _parameterRepository.GetCountersValue<float>(counterType);
        }

        /// <summary>
        /// Gets a boolean value according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>A boolean value.</returns>
        public bool GetBooleanCountersValue(CounterIDs counterType)
        {
            return _parameterRepository.GetCountersValue<bool>(counterType);
        }

        /// <summary>
        /// Gets a string value according to the counter type.
        /// </summary>
        /// <param name="counterType">The counter type.</param>
        /// <returns>A string value.</returns>
        public string GetStringCountersValue(CounterIDs counterType)
        {
            return _parameterRepository.GetCountersValue<string>(counterType);
        }

        /// <summary>
        /// Sets the counter value with the actual value.
        /// </summary>
        /// <param name="counterType">The counter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <param name="bypassWriteToHasp">Bypass the writing to hasp if true.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetCountersValue(CounterIDs counterType, object value, bool bypassWriteToHasp = false)
        {

            // No counter type is written unless the dongle data is valid. The call returns
            // HaspInvalid without touching the database.
            if (!CanUpdateCounter())
            {
                Logger.Log(LogLevel.Warning, $"Cannot update counter {counterType}, Hasp file is not initialized");
                return ResponseCode.HaspInvalid;
            }

            var returnCode = ResponseCode.ArgumentInvalid;

            // Only an exactly boxed int, float, bool or string is accepted. A long or double falls
            // through and returns ArgumentInvalid.
            if (value is int)
                returnCode = SetIntegerCountersValue(counterType, (int)value);
            else if (value is float)
                returnCode = SetFloatCountersValue(counterType, (float)value);
            else if (value is bool)
                returnCode = SetBooleanCountersValue(counterType, (bool)value);
            else if (value is string)
                returnCode = SetStringCountersValue(counterType, (string)value);

            // Counters have no cache flag, so the dongle backup depends only on the counter being
            // flagged for backup and on bypassWriteToHasp.
            if (returnCode == ResponseCode.Success && IsBackupToHasp(counterType) && !bypassWriteToHasp)
            {
                var counter = _parameterRepository.GetCounter(counterType);
                if (counter != null)
                    return HaspDataStorageApi.WriteToHaspCounter(counter);
            }
            return returnCode;
        }

        /// <summary>
        /// Sets the integer counter value with the actual value.
        /// </summary>
        /// <param name="counterType">The counter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetIntegerCountersValue(CounterIDs counterType, int value)
        {
            return _parameterRepository.SetIntegerCountersValue(counterType, value);
        }

        /// <summary>
        /// Sets the float counter value with the actual value.
        /// </summary>
        /// <param name="counterType">The counter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetFloatCountersValue(CounterIDs counterType, float value)
        {
            return _parameterRepository.SetFloatCountersValue(counterType, value);
        }

        /// <summary>
        /// Sets the boolean counter value with the actual value.
        /// </summary>
        /// <param name="counterType">The counter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetBooleanCountersValue(CounterIDs counterType, bool value)
        {
            return _parameterRepository.SetBooleanCountersValue(counterType, value);
        }

        /// <summary>
        /// Sets the string counter value with the actual value.
        /// </summary>
        /// <param name="counterType">The counter type to set.</param>
        /// <param name="value">The actual value to set.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        private ResponseCode SetStringCountersValue(CounterIDs counterType, string value)
        {
            return _parameterRepository.SetStringCountersValue(counterType, value);
        }

        /// <summary>
        /// Updates the counters' FW with the db values.
        /// </summary>
        /// <returns> 0 if success, error code - otherwise.</returns>
        public ResponseCode UpdateFwCounters()
        {
            var returnCode = ResponseCode.Success;
            var countersList = new List<KeyValuePair<CounterIDs, object>>();

            var counters = _parameterRepository.GetFwCounters();

            foreach (var counter in counters)
            {
                // save parameters to list of new parameters to be added
                countersList.Add(new KeyValuePair<CounterIDs, object>(counter.CounterIDs, GetCountersValue(counter)));

                Logger.Log(LogLevel.Information, "Set database counter " + counter.Name + " ");
            }

            if (countersList.Any() && Printer != null)
            {
                if (Printer.SetCounters(countersList))
                    Printer.SaveParameters();
            }

            return returnCode;
        }

        /// <summary>
        /// Reset the counter's and clear the alert.
        /// </summary>
        public ResponseCode ResetCounterClearAlert(ICounter[] countersList, bool bypassWriteToHasp = false)
        {
            // An empty or null list is rejected before any counter or alert is touched.
            if (countersList == null || countersList.Length == 0)
            {
                Logger.Log(LogLevel.Information, "ResetCounterClearAlert return");
                return ResponseCode.ArgumentInvalid;
            }
            return ResetCounters(countersList, bypassWriteToHasp);
        }


        /// <summary>
        /// Reset the counter's of the designated heads.
        /// </summary>
        public ResponseCode ResetCounterHeadReplacement(ICounter[] countersList, bool bypassWriteToHasp = false)
        {
            // An empty list is rejected even when a mask is pending, so the pending mask stays
            // set.
            if (countersList == null || countersList.Length == 0)
            {
                Logger.Log(LogLevel.Information, "HeadsReplacement return");
                return ResponseCode.ArgumentInvalid;
            }

            var returnCode = ResponseCode.Success;
            // List of the counters that need to be reset:
            var resetCountersList = new List<ICounter>();

            // List of the counters values that need to be moved:
            var CountersMoveList = new List<(IIntegerCounter, IIntegerCounter)>();

            // -1 is the "nothing pending" state set at startup and after each run. 0 also means no
            // head changed. Only a positive mask builds the move and reset lists.
            if (_headsChangedData.Item1 > 0)
            {
                Logger.Log(LogLevel.Information, $"HeadsReplacement counters list build, mask {_headsChangedData.Item1}");

                var headsNames = new[] { "left", "middle", "right" };
                var headsMap = countersList.Select(i => i.Name).ToArray();

                for (int i = 0; i < MachineConfiguration.NumberOfHeads; i++)
                {
                    // 1st bit in value _headsChangedData is for left head, after shifting we'll decide if there was replacement on the left head
                    if ((_headsChangedData.Item1 & (1 << ((MachineConfiguration.NumberOfHeads - 1) - i))) > 0)
                    {
                        // If a head was moved into position i, its counters follow it from the old
                        // position. The counters for position i are not zeroed in that case. Only
                        // a head with no move entry gets a reset.
                        if ((_headsChangedData.Item2 != null) && (_headsChangedData.Item2.Any()) && _headsChangedData.Item2.Any(movedHeadData => movedHeadData.Item2 == i))
                        {
                            // Only the first move entry that targets position i is used. A second
                            // entry with the same target is ignored.
                            var movedHeadCountersData = _headsChangedData.Item2.First(movedHeadData => (movedHeadData.Item2 == i));
                            Logger.Log(LogLevel.Information, $"Move counters of head[{headsNames[movedHeadCountersData.Item1]}] to position [{headsNames[movedHeadCountersData.Item2]}]");
                            // The counter-name arrays for the old and new positions are matched by
                            // index. They must list the same counters in the same order, or values
                            // land on the wrong counter.
                            for (int counterIndex = 0; counterIndex < CountersData.HeadsReplacementCountersDictionary[movedHeadCountersData.Item2].Length; counterIndex++)
                            {
                                var fromCounter = countersList.FirstOrDefault(counterData => counterData.Name == CountersData.HeadsReplacementCountersDictionary[movedHeadCountersData.Item1][counterIndex]);
                                var toCounter = countersList.FirstOrDefault(counterData => counterData.Name == CountersData.HeadsReplacementCountersDictionary[movedHeadCountersData.Item2][counterIndex]);
                                // A name missing from countersList skips that pair without
                                // failing. This means the caller's array limits which counters can
                                // be moved.
                                if (fromCounter != null && toCounter != null)
                                {
                                    CountersMoveList.Add(((IIntegerCounter)fromCounter, (IIntegerCounter)toCounter));
                                    Logger.Log(LogLevel.Debug, "HeadsReplacement - add counters to Move list: fromCounter=" + fromCounter.Name + " and toCounter=" + toCounter.Name);
                                }
                            }
                        }
                        else
                        {
                            // A replaced head with no incoming move has all its counters queued
                            // for reset. Each counter is found by name in countersList.
                            for (int counterIndex = 0; counterIndex < CountersData.HeadsReplacementCountersDictionary[i].Length; counterIndex++)
                            {
                                var counterData = countersList.FirstOrDefault(counterData => counterData.Name == CountersData.HeadsReplacementCountersDictionary[i][counterIndex]);
                                if (counterData != null)
                                {
                                    resetCountersList.Add(counterData);
                                    Logger.Log(LogLevel.Debug, $"HeadsReplacement - add counter {counterData.Name} to Reset list for replaced head {i}");
                                }
                            }
                        }
                    }
                }

                // Both locks are held for the whole move and reset, so consumption and print-head
                // counter updates cannot interleave with it. Code that takes both locks should
                // take them in this same order, material first, to avoid a deadlock.
                lock (MaterialConsumptionLock)
                {
                    lock (PrintHeadCountersLock)
                    {
                        // If some counters need to be moved, do it:
                        if (CountersMoveList.Any())
                        {
                            Logger.Log(LogLevel.Information, "HeadsReplacement counters - Move counters");
                            // When counters are both moved and reset, the reset result below
                            // overwrites this code. The method then reports only the reset
                            // outcome.
                            returnCode = MoveIntegerCounter(CountersMoveList.ToArray(), bypassWriteToHasp);
                        }

                        // If some counters need to be reset, do it:
                        if (resetCountersList.Any())
                        {
                            Logger.Log(LogLevel.Information, "HeadsReplacement counters - Reset counters");
                            returnCode = ResetCounters(resetCountersList.ToArray(), bypassWriteToHasp);
                        }
                    }
                }

                Logger.Log(LogLevel.Information, $"HeadsReplacement counters reset mask");
                // The mask is cleared even when some moves or resets failed, so a repeated call
                // does nothing. The list is left empty, not null.
                SetMaskForCounterHeadReplacement((-1, new List<(int, int)>()));
            }
            else
            {
                Logger.Log(LogLevel.Information, "HeadsReplacementMask is 0, no heads replaced");
            }
            return returnCode;
        }

        /// <summary>
        /// Move values of IntegerCounter from one counter to another.
        /// </summary>
        /// <param name="countersMoveList">Pairs of the counter to copy from and the counter to paste its values to.</param>
        /// <param name="bypassWriteToHasp">Bypass the writing to hasp if true.</param>
        private ResponseCode MoveIntegerCounter((IIntegerCounter, IIntegerCounter)[] countersMoveList, bool bypassWriteToHasp = false)
        {
            // By default return code is success, if any set fails with a different code, 
            // include it in return code:
            var returnCode = ResponseCode.Success;
            var countersList = new List<KeyValuePair<CounterIDs, object>>();

            // Every source value is copied into this snapshot before any target is written. This
            // keeps a swap correct: for left→right plus right→left, the second pair still reads
            // right's original value and not the one just copied in.
            Dictionary<string, (int, int, int, DateTime?)> moveCountersDict = new Dictionary<string, (int, int, int, DateTime?)>();
            foreach (var moveCounters in countersMoveList)
            {
                // The key is the source counter's name. If two pairs share a source, they share
                // one entry, which is harmless because the values are the same.
                moveCountersDict[((ICoreValue)moveCounters.Item1).Name] = (((ICounter)moveCounters.Item1).LastPrintTime, ((ICounter)moveCounters.Item1).LastSystemOnTime, ((IIntegerCoreValue)moveCounters.Item1).Value, ((ICounter)moveCounters.Item1).LastUpdatedTime);
            }

            foreach (var moveCounters in countersMoveList)
            {
                ((ICounter)moveCounters.Item2).LastPrintTime = moveCountersDict[((ICoreValue)moveCounters.Item1).Name].Item1;
                ((ICounter)moveCounters.Item2).LastSystemOnTime = moveCountersDict[((ICoreValue)moveCounters.Item1).Name].Item2;
                ((IIntegerCoreValue)moveCounters.Item2).Value = moveCountersDict[((ICoreValue)moveCounters.Item1).Name].Item3;
                ((ICounter)moveCounters.Item2).LastUpdatedTime = moveCountersDict[((ICoreValue)moveCounters.Item1).Name].Item4;

                Logger.Log(LogLevel.Information, $"Move counter from {((ICoreValue)moveCounters.Item1).Name} to {((ICoreValue)moveCounters.Item2).Name}.");
                // Each counter write is refused with HaspInvalid unless the dongle data is valid.
                // A refused counter is left out of the firmware update and the dongle backup.
                var responseCode = CanUpdateCounter() ? _parameterRepository.SetCounter(moveCounters.Item2) : ResponseCode.HaspInvalid;

                if (responseCode != ResponseCode.Success)
                {
                    returnCode = responseCode;
                    Logger.Log(LogLevel.Information, "Failed to set counter " + ((ICoreValue)moveCounters.Item2).Name);
                    continue;
                }

                // save parameters to list of new parameters to be added
                countersList.Add(new KeyValuePair<CounterIDs, object>(((ICounterValue)moveCounters.Item2).CounterIDs, GetCountersValue(moveCounters.Item2)));

                Logger.Log(LogLevel.Information, "Set database counter " + ((ICoreValue)moveCounters.Item2).Name + " ");

                // The dongle backup is written only after the database write has succeeded, so the
                // dongle never holds a value the database rejected.
                if (IsBackupToHasp(((ICounterValue)moveCounters.Item2).CounterIDs) && !bypassWriteToHasp)
                    HaspDataStorageApi.WriteToHaspCounter(moveCounters.Item2);
            }

            // Firmware gets one batch of all successfully written counters. SaveParameters runs
            // only if SetCounters reports success.
            if (countersList.Any() && Printer != null)
            {
                if (Printer.SetCounters(countersList))
                    Printer.SaveParameters();
            }

            return returnCode;
        }

        /// <summary>
        /// Reset the counter's.
        /// </summary>
        private ResponseCode ResetCounters(ICounter[] counters, bool bypassWriteToHasp = false)
        {
            // By default return code is success, if any set fails with a different code, 
            // include it in return code:
            var returnCode = ResponseCode.Success;
            var countersList = new List<KeyValuePair<CounterIDs, object>>();

            // Each counter is cast to IIntegerCounter, so every counter passed in must be an
            // integer counter.
            foreach (var counter in counters)
            {
                ((ICounter)((IIntegerCounter)counter)).LastPrintTime = (int)Printer.PrintTime.TotalSeconds;
                ((ICounter)((IIntegerCounter)counter)).LastSystemOnTime = (int)Printer.OnTime.TotalSeconds;

                // The value is always 0:
                ((IIntegerCoreValue)((IIntegerCounter)counter)).Value = 0;
                ((ICounter)((IIntegerCounter)counter)).LastUpdatedTime = DateTime.Now;
                Logger.Log(LogLevel.Information, $"Reset counter {((ICoreValue)counter).Description} . Updated values {((IIntegerCoreValue)((IIntegerCounter)counter)).Value} , LastSystemOnTime = {((ICounter)((IIntegerCounter)counter)).LastSystemOnTime} , LastPrintTime = {((ICounter)((IIntegerCounter)counter)).LastPrintTime}, DateTime = {((ICounter)((IIntegerCounter)counter)).LastUpdatedTime}");

                // The database write happens before the alert clearing below. A counter that fails
                // to save keeps its alert.
                var responseCode = CanUpdateCounter() ? _parameterRepository.SetCounter(counter) : ResponseCode.HaspInvalid;

                if (responseCode != ResponseCode.Success)
                {
                    returnCode = responseCode;
                    Logger.Log(LogLevel.Information, "Failed to set counter " + ((ICoreValue)counter).Name);
                    continue;
                }

                // save parameters to list of new parameters to be added
                countersList.Add(new KeyValuePair<CounterIDs, object>(((ICounterValue)counter).CounterIDs, GetCountersValue(counter)));

                Logger.Log(LogLevel.Information, "Set database counter " + ((ICoreValue)counter).Name + " ");

                if (IsBackupToHasp(((ICounterValue)counter).CounterIDs) && !bypassWriteToHasp)
                    HaspDataStorageApi.WriteToHaspCounter(counter);

                // If the counter is set successfully, with out any errors:
                if (responseCode == ResponseCode.Success)
                {
                    // Clear alert if needed:
                    if (CountersData.CountersErrorsDictionary.ContainsKey(((ICounterValue)counter).CounterIDs))
                    {
                        Logger.Log(LogLevel.Information, "Clear Alert " + CountersData.CountersErrorsDictionary[((ICounterValue)counter).CounterIDs].Description + " for Counter " + ((ICoreValue)counter).Name);
                        ErrorManagerReference?.ClearWarningAlert(CountersData.CountersErrorsDictionary[((ICounterValue)counter).CounterIDs].Code);
                    }
                    // Also clear the internal FW error if needed:
                    if (CountersData.CountersCleaningDictionary.ContainsKey(((ICounterValue)counter).CounterIDs))
                    {
                        Logger.Log(LogLevel.Information, "Reset CleaningWizardOverdue");
                        Printer.SetCleaningWizardOverdue(false);
                    }
                }
            }

            // The firmware is updated once for the whole batch and only with counters that saved.
            // An all-failed batch sends nothing.
            if (countersList.Any() && Printer != null)
            {
                if (Printer.SetCounters(countersList))
                    Printer.SaveParameters();
            }

            return returnCode;
        }

        /// <summary>
        /// Reset the counter's and clear the alert.
        /// </summary>
        /// <param name="counters">The counters to be resetted and cleared.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode ResetHeadsReplacementCounterClearAlert(ICounter[] counters, bool bypassWriteToHasp = false)
        {
            if (counters == null || counters.Length == 0)
            {
                return ResponseCode.ArgumentInvalid;
            }

            var returnCode = ResponseCode.Success;

            // List for the parameters that will be written to the printer:
            var countersList = new List<KeyValuePair<CounterIDs, object>>();

            // This differs from ResetCounters in one way: it clears the counter alerts but never
            // touches the cleaning-overdue flag in firmware.
            foreach (var counter in counters)
            {
                ((IIntegerCoreValue)((IIntegerCounter)counter)).Value = 0;
                ((ICounter)((IIntegerCounter)counter)).LastSystemOnTime = (int)Printer.OnTime.TotalSeconds;
                ((ICounter)((IIntegerCounter)counter)).LastPrintTime = (int)Printer.PrintTime.TotalSeconds;
                ((ICounter)((IIntegerCounter)counter)).LastUpdatedTime = DateTime.Now;
                Logger.Log(LogLevel.Information, $"Reset counter {((ICoreValue)counter).Description} . Updated values {((IIntegerCoreValue)((IIntegerCounter)counter)).Value} , LastSystemOnTime = {((ICounter)((IIntegerCounter)counter)).LastSystemOnTime} , LastPrintTime = {((ICounter)((IIntegerCounter)counter)).LastPrintTime}, DateTime = {((ICounter)((IIntegerCounter)counter)).LastUpdatedTime}");

                var responseCode = CanUpdateCounter() ? _parameterRepository.SetCounter(counter) : ResponseCode.HaspInvalid;

                if (responseCode != ResponseCode.Success)
                {
                    returnCode = responseCode;
                    Logger.Log(LogLevel.Information, "Failed to set counter " + ((ICoreValue)counter).Name);
                    continue;
                }

                // save parameters to list of new parameters to be added
                countersList.Add(new KeyValuePair<CounterIDs, object>(((ICounterValue)counter).CounterIDs, GetCountersValue(counter)));

                Logger.Log(LogLevel.Information, "Set database counter " + ((ICoreValue)counter).Name + " ");

                if (IsBackupToHasp(((ICounterValue)counter).CounterIDs) && !bypassWriteToHasp)
                    HaspDataStorageApi.WriteToHaspCounter(counter);

                // If the counter is set successfully, with out any errors:
                if (responseCode == ResponseCode.Success)
                {
                    // Clear alert if needed:
                    if (CountersData.CountersErrorsDictionary.ContainsKey(((ICounterValue)counter).CounterIDs))
                    {
                        Logger.Log(LogLevel.Information, "Clear Alert " + CountersData.CountersErrorsDictionary[((ICounterValue)counter).CounterIDs].Description + " for Counter " + ((ICoreValue)counter).Name);
                        ErrorManagerReference?.ClearWarningAlert(CountersData.CountersErrorsDictionary[((ICounterValue)counter).CounterIDs].Code);
                    }
                }
            }

            if (countersList.Any() && Printer != null)
            {
                if (Printer.SetCounters(countersList))
                    Printer.SaveParameters();
            }
            return returnCode;
        }

        /// <summary>
        /// Sets the counters. with the personal
        /// </summary>
        /// <param name="counters">The counters to be set.</param>
        /// <param name="bypassWriteToHasp">Bypass the writing to hasp if true.</param>
        /// <param name="forceUpdateByHasp"> skip hasp checks becuase it is reading the header </param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetCounters(ICounter[] counters, bool bypassWriteToHasp = false, bool forceUpdateByHasp = false)
        {
            if (counters == null || counters.Length == 0)
            {
                return ResponseCode.ArgumentInvalid;
            }

            // By default return code is success, if any set fails with a different code, 
            // include it in return code:
            var returnCode = ResponseCode.Success;
            var countersList = new List<KeyValuePair<CounterIDs, object>>();

            foreach (var counter in counters)
            {
                var responseCode = ResponseCode.Success;
                // when we update the counter to write the header forceUpdateByHasp will be true, need to skip hasp validation in that case
                if (!CanUpdateCounter() && !forceUpdateByHasp)
                {
                    Logger.Log(LogLevel.Warning, $"Cannot update counter {counter.CounterIDs}, Hasp file is not initialized");
                    responseCode = ResponseCode.HaspInvalid;
                }

                // The repository write is attempted only when the dongle check passed or was
                // forced.
                if (responseCode == ResponseCode.Success)
                    responseCode = _parameterRepository.SetCounter(counter);

                if (responseCode != ResponseCode.Success)
                {
                    returnCode = responseCode;
                    Logger.Log(LogLevel.Information, "Failed to set counter " + ((ICoreValue)counter).Name);
                    continue;
                }

                // save counter to list of new counter to be added
                countersList.Add(new KeyValuePair<CounterIDs, object>(((ICounterValue)counter).CounterIDs, GetCountersValue(counter)));

                // The log casts to an integer counter, so this path assumes integer counters.
                Logger.Log(LogLevel.Information, $"Set database counter {((ICoreValue)counter).Name} = {((IIntegerCoreValue)(counter as IIntegerCounter)).Value}");

                if (IsBackupToHasp(((ICounterValue)counter).CounterIDs) && !bypassWriteToHasp)
                    HaspDataStorageApi.WriteToHaspCounter(counter);
            }

            // The counter in the fw will be updated only after the first print after forceUpdateByHasp = true, 
            // until that, the fw will write the old value to the head
            if (countersList.Any() && Printer != null)
            {
                if (Printer.SetCounters(countersList))
                    Printer.SaveParameters();
            }

            return returnCode;
        }

        /// <summary>
        /// Sets to the printer the counters public values.
        /// </summary>
        /// <param name="counters">The counters to be set.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetCountersToPrinterValues(IList<CounterIDs> counters)
        {
            // This always returns Success without contacting the printer.
            return ResponseCode.Success;
        }

        /// <summary>
        /// Sets a mask for counter heads replacement.
        /// </summary>
        /// <param name="headsChangedData">The mask of removed or replaced heads and the list of moved heads (from, to).</param>
        public void SetMaskForCounterHeadReplacement((int, List<(int, int)>) headsChangedData)
        {
            Logger.Log(LogLevel.Information, $"headsReplacedMask set to {headsChangedData.Item1}");

            var headsNames = new[] { "left", "middle", "right" };
            if (headsChangedData.Item2 != null)
            {
                foreach (var movedHeadData in headsChangedData.Item2)
                {
                    // The head indexes must be 0–2, because they index the three-name array used
                    // for logging.
                    Logger.Log(LogLevel.Information, $"head[{headsNames[movedHeadData.Item1]}] moved to position [{headsNames[movedHeadData.Item2]}]");
                }
            }
            // This replaces any pending data that has not been consumed. Passing (0 or -1, list)
            // makes the next head-replacement reset a no-op.
            _headsChangedData = headsChangedData;
        }
        #endregion

        #region machine configuration
        /// <summary>
        /// Gets a <see cref="IParameter"/> according to the parameter type.
        /// </summary>
        /// <param name="machineConfigType">The Machine config type</param>
        /// <returns>An <see cref="IParameter"/> instance.</returns>
        public IParameter GetMachineConfigurationParameter(MachineConfigurationIDs machineConfigType)
        {
            // The machine type is fixed by this cast rather than passed in, unlike the typed
            // getters below.
            return _parameterRepository.GetMachineConfigurationParameter(machineConfigType, isMigration: false, machineType: (MachineType)1);
        }

        /// <summary>
        /// Gets a integer value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="machineType">The machine type</param>
        /// <returns>An integer value.</returns>
        public int GetMachineConfigurationIntegerValue(MachineConfigurationIDs parameterType, MachineType machineType)
        {
            return _parameterRepository.GetMachineConfigurationValue<int>(parameterType, machineType);
        }

        /// <summary>
        /// Gets a float value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="machineType">The machine type</param>
        /// <returns>A float value.</returns>
        public float GetMachineConfigurationFloatValue(MachineConfigurationIDs parameterType, MachineType machineType)
        {
            return _parameterRepository.GetMachineConfigurationValue<float>(parameterType, machineType);
        }

        /// <summary>
        /// Gets a boolean value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="machineType">The machine type</param>
        /// <returns>A boolean value.</returns>
        public bool GetMachineConfigurationBooleanValue(MachineConfigurationIDs parameterType, MachineType machineType)
        {
            return _parameterRepository.GetMachineConfigurationValue<bool>(parameterType, machineType);
        }

        /// <summary>
        /// Gets a string value according to the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <param name="machineType">The machine type</param>
        /// <returns>A string value.</returns>
        public string GetMachineConfigurationStringValue(MachineConfigurationIDs parameterType, MachineType machineType)
        {
            return _parameterRepository.GetMachineConfigurationValue<string>(parameterType, machineType);
        }
        #endregion machine configuration

        #region preconditions table
        /// <summary>
        /// Gets all the available preconditions for an operation.
        /// </summary>
        /// <param name="operationName">The name of the operation.</param>
        /// <returns>An array of <see cref="Precondition"/>.</returns>
        public Precondition[] GetPreconditions(string operationName)
        {
            return _parameterRepository.GetPreconditions(operationName);
        }

        /// <summary>
        /// Gets a <see cref="IPreconditionValue"/> according to the operation type and condition.
        /// </summary>
        /// <param name="operation">The operation type.</param>
        /// <param name="condition">The condition name.</param>
        /// <returns>An <see cref="IPreconditionValue"/> instance.</returns>
        public IPreconditionValue GetPreconditionValue(string operation, string condition)
        {
            return _parameterRepository.GetPreconditionValue(operation, condition);
        }
        #endregion

        #region error table

        /// <summary>
        /// Gets the whole state recovery table.
        /// </summary>
        /// <returns>The entire error recovery info array.</returns>
        public ErrorInStateRecovery[] GetTheErrorRecoveries()
        {
            return _parameterRepository.GetTheErrorRecoveries();
        }

        /// <summary>
        /// Gets an error recovery according to the error code.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns>An IErrorRecoveryData instance containing the recovery associated with the error code.</returns>
        public ErrorInStateRecovery GetErrorRecovery(long errorCode)
        {
            return _parameterRepository.GetErrorRecovery(errorCode);
        }

        /// <summary>
        /// Gets the error recovery sequence according to the error code and application state.
        /// </summary>
        /// <param name="errorCode">The code of the error</param>
        /// <param name="state">The state of the application.</param>
        /// <returns>A string instance containing the recovery sequence.</returns>
        public string GetRecoverySequence(long errorCode, ApplicationState state)
        {
            return _parameterRepository.GetRecoverySequence(errorCode, state);
        }

        /// <summary>
        /// Sets the sequence for an error recovery according to the error code and application state.
        /// </summary>
        /// <param name="errorCode">The code of the error</param>
        /// <param name="state">The state of the application.</param>
        /// <param name="sequence">The actual sequence name to set.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetRecoverySequence(long errorCode, ApplicationState state, string sequence)
        {
            return _parameterRepository.SetRecoverySequence(errorCode, state, sequence);
        }

        /// <summary>
        /// Sets an error recovery.
        /// </summary>
        /// <param name="er">The IErrorRecoveryData instance.</param>
        /// <returns>A status code that indicates whether the operation succeeded or not.</returns>
        public ResponseCode SetErrorRecovery(ErrorInStateRecovery er)
        {
            return _parameterRepository.SetErrorRecovery(er);
        }

        /// <summary>
        /// Verifies the table.
        /// </summary>
        /// <returns>True if the table is valid, false otherwise.</returns>
        public bool IsErrorRecoveryTableValid(IDictionary<uint, Error> errorTable, IList<string> recoveryNames, bool outputToLog)
        {
            return _parameterRepository.IsErrorRecoveryTableValid(errorTable, recoveryNames, outputToLog);
        }
        #endregion

        #region print head table

        public ResponseCode UpdatePrintHeadVppValues(string name, float[] printHeadVppArr, bool bypassCache = false)
        {
            return _parameterRepository.UpdatePrintHeadVppValues(name, printHeadVppArr, bypassCache);
        }

        #endregion

        #region calibration table
        /// <summary>
        /// Adds or updates a calibration.
        /// </summary>
        /// <param name="calibrationData">The calibration data.</param>
        /// <param name="bypassCache">Bypass the cache if true.</param>
        /// <param name="bypassWriteToHasp">Bypass the writing to hasp if true.</param>
        /// <returns>The id or -1 otherwise.</returns>
        public int AddUpdateCalibration(ICalibrationData calibrationData, bool bypassCache = false, bool bypassWriteToHasp = false)
        {
            // The repository takes an array, and this call wraps a single calibration in one.
            int[] ids = _parameterDomination.AddUpdateCalibration(new ICalibrationData[] { calibrationData }, bypassCache);
            // The dongle is refreshed only for exactly one valid id on a direct (bypassCache)
            // write. Calibrations are rewritten on the dongle as a whole set.
            if (ids != null && ids.Length == 1 && ids[0] != -1 && IsBackupToHasp(calibrationData.Name) && bypassCache && !bypassWriteToHasp)
            {
                UpdateHaspDataAllCalibrations();
            }
            // -1 means failure. This includes a null result or any count other than one.
            return ids != null && ids.Length == 1 && ids[0] != -1 ? ids[0] : -1;
        }

        public void DeleteCalibration(string calibrationName, bool bypassCache = false)
        {
            _parameterDomination.DeleteCalibration(calibrationName, bypassCache);
        }

        public IModeMaterialData GetModeMaterial(long id, bool bypassCache = false)
        {
            return _parameterDomination.GetModeMaterial(id, bypassCache);
        }
        public IModeMaterialData GetModeMaterial(string modeName, string materialName, bool bypassCache = false)
        {
            return _parameterDomination.GetModeMaterial(modeName, materialName, bypassCache);
        }
        public IModeMaterialData[] GetModeMaterials(bool bypassCache = false)
        {
            return _parameterDomination.GetModeMaterials(bypassCache);
        }

        /// <summary>
        /// Gets a material by its id.
        /// </summary>
        /// <param name="id">The material id.</param>
        /// <returns>Material relevant to id</returns>
        public IMaterialData GetMaterialById(int id)
        {
            return _parameterDomination.GetMaterialById(id);
        }

        /// <summary>
        /// Gets a material by its name.
        /// </summary>
        /// <param name="materialName">The material name.</param>
        /// <returns>Material relevant to a name</returns>
        public IMaterialData GetMaterialByName(string materialName)
        {
            return _parameterDomination.GetMaterialByName(materialName);
        }

        /// <summary>
        /// Gets a IMrwData according to material ids.
        /// </summary>
        /// <param name="materialToId">The id of the material we want to travel to.</param>
        /// <param name="materialFromId">The id of the previous material.</param>
        /// <returns>Mrw relevant to 2 materials</returns>
        public IMrwData GetMrwAccordingIds(int materialToId, int materialFromId)
        {
            return _parameterDomination.GetMrwAccordingIds(materialToId, materialFromId);
        }

        /// <summary>
        /// Gets the mrw max travels.
        /// </summary>
        /// <param name="materialToId">The id of the material we want to travel to.</param>
        /// <returns>Mrw max travels</returns>
        public int GetMrwMaxTravels(int materialToId)
        {
            return _parameterDomination.GetMrwMaxTravels(materialToId);
        }

        /// <summary>
        /// Gets the partial Mrw weight in Gr if How Needed.
        /// </summary>
        /// <param name="materialToId">The id of the material we want to travel to.</param>
        /// <returns>weight in Gr</returns>
        public int GetPartialMrwWeightGrIfHowNeeded(int materialToId)
        {
            return _parameterDomination.GetPartialMrwWeightGrIfHowNeeded(materialToId);
        }

        /// <summary>
        /// Gets a list of all materials
        /// </summary>
        /// <returns>Materials information or null if no material was found</returns>
        public IMaterialData[] GetMaterials()
        {
            return _parameterDomination.GetMaterials();
        }

        public void UpdateCounterMaterialsData()
        {
            _parameterRepository.UpdateCounterMaterialsData();
        }

        /// <summary>
        /// Gets an array of all MRW parameters.
        /// </summary>
        /// <returns>all MRW Data</returns>
        public IMrwData[] GetMrwData()
        {
            return _parameterDomination.GetMrwData();
        }

        public IEnumerable<int> GetTrueDentMaterials()
        {
            return new List<int>
            {
                110, // central_resin_tdmo_ptho
                101, // mr_240_clear
                140, // mr_245_clear_tough
                130, // support_s300_tdso_t
                120, // support_s300_tdso_g
                102, // mr_240_wash_supports
            };
        }

        public IEnumerable<int> GetTrueDentToughMaterials()
        {
            return new List<int>
            {
                150, // central_resin_tdto_pvhb
                170, // mr_245_clear_true_tough
                140, // mr_245_clear_tough
                130, // support_s300_tdso_t
                120, // support_s300_tdso_g
                102, // mr_240_wash_supports
            };
        }
        private IEnumerable<int> GetStandardMaterials()
        {
            return new List<int>
            {
                -1, // default, even not true dent
                -1, // default, even not true dent
                -1, // default, even not true dent
                -1, // default, even not true dent
                -1, // default, even not true dent
                -1, // default, even not true dent
            };
        }

        public IEnumerable<int> GetMrwMaterialsPresets(IntendedMrwPreset intendedMrwPreset)
        {
            // A preset not covered here returns an empty list.
            IEnumerable<int> material = new List<int> { };
            switch (intendedMrwPreset)
            {
                case IntendedMrwPreset.TrueDent:
                    material = GetTrueDentMaterials();
                    break;

                case IntendedMrwPreset.TrueDentTough:
                    material = GetTrueDentToughMaterials();
                    break;

                case IntendedMrwPreset.Standard:
                    material = GetStandardMaterials();
                    break;
            }
            return material;
        }

        public IEnumerable<int> GetExceptedTruDentMaterials()
        {
            // Union drops the duplicate ids. The two lists of 6 share 140, 130, 120 and 102, so
            // the result has 8 ids.
            return GetTrueDentMaterials().Union(GetTrueDentToughMaterials());
        }

        public IAlertActionData[] GetAlertActions()
        {
            return _parameterDomination.GetAlertActions();
        }
        public IPrintModeData GetPrintMode(string printModeName)
        {
            return _parameterDomination.GetPrintMode(printModeName);
        }

        public IPrintModeData[] GetPrintModes()
        {
            return _parameterDomination.GetPrintModes();
        }

        public IWaveformData GetWaveform(string waveformName, bool bypassCache = false)
        {
            return _parameterDomination.GetWaveform(waveformName, bypassCache);
        }

        public IWaveformData[] GetWaveforms(bool bypassCache = false)
        {
            return _parameterDomination.GetWaveforms(bypassCache);
        }


        public ICalibrationData GetCalibration(string calibrationName, bool bypassCache = false)
        {
            return _parameterDomination.GetCalibration(calibrationName, bypassCache);
        }

        public ICalibrationData[] GetCalibrations(bool bypassCache = false)
        {
            return _parameterDomination.GetCalibrations(bypassCache);
        }

        public IRuleParameterData GetRuleParameter(string ruleParameterName)
        {
            return _parameterDomination.GetRuleParameter(ruleParameterName);
        }

        public IRuleParameterData[] GetRuleParameters()
        {
            return _parameterDomination.GetRuleParameters();
        }

        /// <summary>
        /// Gets all dominated parameters according to a print mode and an array of material names with a default values.
        /// </summary>
        /// <param name="modeName">The print mode name.</param>
        /// <param name="materialNames">The array of material names.</param>
        /// <param name="defaultParameters">The default parameters.</param>
        /// <returns>The dominated parameters.</returns>
        public IDominatedParameters GetDominatedParameters(string modeName, string[] materialNames, IDominatedParameters defaultParameters)
        {
            if (defaultParameters == null)
            {
                throw new ArgumentNullException("defaultParameters");
            }

            Logger.Log(LogLevel.Information, $"Getting dominated parameters for mode {modeName}, materials [{string.Join(",", materialNames)}]");

            // The result is sized by the machine's channel count. Fields start from the defaults
            // passed in, and any field without a rule keeps its default.
            var parameters = new DominatedParameters(MachineConfiguration.NumberOfChannels)
            {
                RollerSpeed = defaultParameters.RollerSpeed,
                ModelCoolingFanDutyCycleFactor = defaultParameters.ModelCoolingFanDutyCycleFactor,
                BuildChamberFanDutyCycleFactor = defaultParameters.BuildChamberFanDutyCycleFactor,
                UvIntensityFactor = defaultParameters.UvIntensityFactor,
                InJobMaintenanceSequence = defaultParameters.InJobMaintenanceSequence,
                MaintSequenceInterval = defaultParameters.MaintSequenceInterval,
                PrintBlockMillidegC = defaultParameters.PrintBlockMillidegC,
            };
            for (int j = 0; j < parameters.PrintheadTempsMillidegC.Length; j++)
            {
                parameters.PrintheadTempsMillidegC[j] = defaultParameters.PrintBlockMillidegC;
            }

            var dominatedParametersList = new List<IDominatedParameters>();
            var modeMaterialsList = new List<IModeMaterialData>();

            // First read the relevant ModeMaterial records from the database

            for (int i = 0; i < materialNames.Length; i++)
            {
                var modeMaterial = _parameterDomination.GetModeMaterial(modeName, materialNames[i], bypassCache: false);
                if (modeMaterial == null)
                {
                    Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Warning, $"modeMaterial=null for mode  {modeName} for  {materialNames[i]} , will take parameters from Unknown");
                    // A mode/material pair with no record falls back to the mode's "Unknown"
                    // material. If that is also missing, the material is skipped entirely.
                    modeMaterial = _parameterDomination.GetModeMaterial(modeName, "Unknown", bypassCache: false);
                }

                if (modeMaterial != null)
                {
                    modeMaterialsList.Add(modeMaterial);
                    var dominatedParameter = new DominatedParameters(MachineConfiguration.NumberOfChannels)
                    {
                        RollerSpeed = modeMaterial.RollerSpeed,
                        ModelCoolingFanDutyCycleFactor = modeMaterial.ModelCoolingFanDutyCycleFactor,
                        BuildChamberFanDutyCycleFactor = modeMaterial.BuildChamberFanDutyCycleFactor,
                        UvIntensityFactor = modeMaterial.UvIntensityFactor,
                        InJobMaintenanceSequence = modeMaterial.MaintSequenceName,
                        MaintSequenceInterval = modeMaterial.MaintSequenceInterval,
                        PrintBlockMillidegC = modeMaterial.PrintblockMillidegC,
                    };
                    // This per-channel temperature is not carried into the result. The final loop
                    // below sets every head to the dominated print-block temperature.
                    dominatedParameter.PrintheadTempsMillidegC[i] = modeMaterial.PrintheadChannelMillidegC;
                    dominatedParametersList.Add(dominatedParameter);
                }
            }

            // Each rule reduces the per-material values to one value. When no rule exists, the
            // default is kept. Min and Max over dominatedParametersList throw when no material
            // produced a record, so at least one must resolve.
            var rule = _parameterDomination.GetRuleParameter("RollerSpeed");
            if (rule != null)
            {
                switch (rule.Rule)
                {
                    case DominationRule.Max:
                        parameters.RollerSpeed = dominatedParametersList.Min(i => i.RollerSpeed);
                        break;

                    case DominationRule.Min:
                        parameters.RollerSpeed = dominatedParametersList.Max(i => i.RollerSpeed);
                        break;
                }
            }

            rule = _parameterDomination.GetRuleParameter("UvIntensityFactor");
            if (rule != null)
            {
                switch (rule.Rule)
                {
                    case DominationRule.Max:
                        parameters.UvIntensityFactor = dominatedParametersList.Min(i => i.UvIntensityFactor);
                        break;

                    case DominationRule.Min:
                        parameters.UvIntensityFactor = dominatedParametersList.Max(i => i.UvIntensityFactor);
                        break;
                }
            }

            rule = _parameterDomination.GetRuleParameter("ModelCoolingFanDutyCycleFactor");
            if (rule != null)
            {
                switch (rule.Rule)
                {
                    case DominationRule.Max:
                        parameters.ModelCoolingFanDutyCycleFactor = dominatedParametersList.Min(i => i.ModelCoolingFanDutyCycleFactor);
                        break;

                    case DominationRule.Min:
                        parameters.ModelCoolingFanDutyCycleFactor = dominatedParametersList.Max(i => i.ModelCoolingFanDutyCycleFactor);
                        break;
                }
            }

            rule = _parameterDomination.GetRuleParameter("BuildChamberFanDutyCycleFactor");
            if (rule != null)
            {
                switch (rule.Rule)
                {
                    case DominationRule.Max:
                        parameters.BuildChamberFanDutyCycleFactor = dominatedParametersList.Min(i => i.BuildChamberFanDutyCycleFactor);
                        break;

                    case DominationRule.Min:
                        parameters.BuildChamberFanDutyCycleFactor = dominatedParametersList.Max(i => i.BuildChamberFanDutyCycleFactor);
                        break;
                }
            }

            rule = _parameterDomination.GetRuleParameter("MaintSequenceInterval");
            if (rule != null)
            {
                switch (rule.Rule)
                {
                    case DominationRule.Max:
                        parameters.MaintSequenceInterval = dominatedParametersList.Min(i => i.MaintSequenceInterval);
                        break;

                    case DominationRule.Min:
                        parameters.MaintSequenceInterval = dominatedParametersList.Max(i => i.MaintSequenceInterval);
                        break;
                }
            }

            // The maintenance sequence is taken only from materials whose interval equals the
            // chosen interval.
            var modeMaterialsListWithMaintSequenceInterval = new List<IModeMaterialData>();
            foreach (var modeMaterial in modeMaterialsList)
            {
                if (modeMaterial.MaintSequenceInterval == parameters.MaintSequenceInterval)
                    modeMaterialsListWithMaintSequenceInterval.Add(modeMaterial);
            }
            // Ties go to the lowest MaterialId. For example, materials 140 and 101 with equal
            // intervals give 101's sequence. With no match, the default sequence is used.
            var modeMaterialsListSortedByMaterialId = modeMaterialsListWithMaintSequenceInterval.OrderBy(i => i.MaterialData.MaterialId).ToList();
            parameters.InJobMaintenanceSequence = modeMaterialsListSortedByMaterialId.Count == 0 ? defaultParameters.InJobMaintenanceSequence : modeMaterialsListSortedByMaterialId[0].MaintSequenceName;

            rule = _parameterDomination.GetRuleParameter("PrintBlockMillidegC");
            if (rule != null)
            {

                switch (rule.Rule)
                {
                    case DominationRule.Max:
                        parameters.PrintBlockMillidegC = dominatedParametersList.Min(i => i.PrintBlockMillidegC);
                        break;

                    case DominationRule.Min:
                        parameters.PrintBlockMillidegC = dominatedParametersList.Max(i => i.PrintBlockMillidegC);
                        break;
                }
            }

            // Every print head is set to the print-block temperature, overwriting both the
            // defaults and the per-material slots.
            for (int j = 0; j < parameters.PrintheadTempsMillidegC.Length; j++)
            {
                parameters.PrintheadTempsMillidegC[j] = parameters.PrintBlockMillidegC;
            }

            Logger.Log(LogLevel.Information, $"Dominated Parameters: {parameters}");
            return parameters;
        }


        public int UpdateCalibrationData(ICalibrationData calibrationData, bool bypassCache = false, bool bypassWriteToHasp = false)
        {
            int id = _parameterDomination.UpdateCalibration(calibrationData, bypassCache);
            // This follows the same rule as AddUpdateCalibration: all calibrations go to the
            // dongle after one successful direct update.
            if (id != -1 && IsBackupToHasp(calibrationData.Name) && bypassCache && !bypassWriteToHasp)
            {
                UpdateHaspDataAllCalibrations();
            }
            return id;
        }


        #endregion

        #region position compensation

        public string GetRAxisPositionCompensationTables()
        {
            return _positionCompensation.GetRAxisTables();
        }

        public ResponseCode SetRAxisPostionCompensationTables(string json)
        {
            return _positionCompensation.SetRAxisTables(json);
        }

        public string GetZAxisPositionCompensationTables()
        {
            return _positionCompensation.GetZAxisTables();
        }

        public ResponseCode SetZAxisPostionCompensationTables(string json)
        {
            return _positionCompensation.SetZAxisTables(json);
        }

        #endregion

        #region store all tables

        /// <summary>
        /// Clear cache table
        /// </summary>
        /// <returns><see cref="ResponseCode"/> enum value</returns>
        public ResponseCode ClearCacheAllTables()
        {
            Logger.Log(LogLevel.Information, "Clear cache tables");
            var responseCodeParam = _parameterRepository.ClearCache(CacheTable.Parameters);
            var responseCodeCalibration = _parameterRepository.ClearCache(CacheTable.Calibrations);
            // Both clears always run. Failure of either reports DatabaseError.
            if (responseCodeParam == ResponseCode.Success && responseCodeCalibration == ResponseCode.Success)
                return ResponseCode.Success;
            else
                return ResponseCode.DatabaseError;
        }

        /// <summary>
        /// Commit cache table
        /// </summary>
        /// <returns><see cref="ResponseCode"/> enum value</returns>
        public ResponseCode CommitCacheAllTables()
        {
            Logger.Log(LogLevel.Information, "Commit Cache Tables - Start");
            ResponseCode responseCode = _parameterRepository.CommitCache(CacheTable.Parameters);
            // Each step runs only if the previous one succeeded, in this order: parameters,
            // calibrations, dongle calibrations, dongle parameters. After any failure, the result
            // becomes DatabaseError, so a dongle error code is replaced by it.
            responseCode = (responseCode == ResponseCode.Success) ? _parameterRepository.CommitCache(CacheTable.Calibrations) : ResponseCode.DatabaseError;
            responseCode = (responseCode == ResponseCode.Success) ? UpdateHaspDataAllCalibrations() : ResponseCode.DatabaseError;
            responseCode = (responseCode == ResponseCode.Success) ? UpdateHaspDataAllParameters() : ResponseCode.DatabaseError;            
            Logger.Log(LogLevel.Information, responseCode == ResponseCode.Success ? "Successful Commit Cache Tables;" : "Failed Commit Cache Tables;");
            return responseCode;
        }

        /// <summary>
        /// Commit cache table
        /// </summary>
        /// <returns><see cref="ResponseCode"/> enum value</returns>
        public ResponseCode CommitCacheParametersTable()
        {
            Logger.Log(LogLevel.Information, "Commit Cache Tables - Start");
            ResponseCode responseCode = _parameterRepository.CommitCache(CacheTable.Parameters);
            // Only the parameters table and its dongle copy are handled. Calibrations stay
            // uncommitted.
            responseCode = (responseCode == ResponseCode.Success) ? UpdateHaspDataAllParameters() : ResponseCode.DatabaseError;
            Logger.Log(LogLevel.Information, responseCode == ResponseCode.Success ? "Successful Commit Cache Tables;" : "Failed Commit Cache Tables;");
            return responseCode;
        }

        public ResponseCode CommitCacheCalibrationsTable()
        {
            Logger.Log(LogLevel.Information, "Commit Cache Tables - Start");
            ResponseCode responseCode = _parameterRepository.CommitCache(CacheTable.Calibrations);
            // The calibration counterpart of CommitCacheParametersTable. The dongle is written
            // only after the database commit succeeds.
            responseCode = (responseCode == ResponseCode.Success) ? UpdateHaspDataAllCalibrations() : ResponseCode.DatabaseError;
            Logger.Log(LogLevel.Information, responseCode == ResponseCode.Success ? "Successful Commit Cache Tables;" : "Failed Commit Cache Tables;");
            return responseCode;
        }

        #endregion

        #region HASP
        private ResponseCode UpdateHaspDataAllCalibrations()
        {
            if (HaspDataStorageApi == null)
            {
                Logger.Log(LogLevel.Information, "HASP api is null!");
                return ResponseCode.HaspIsDisconnected;
            }
            Logger.Log(LogLevel.Information, "Start update all calibrations in hasp");

            // The dongle is read back and validated after every full write. A write failure skips
            // validation and returns the write code.
            ResponseCode responseCode = HaspDataStorageApi.WriteToHaspAllCalibrations(forceUpdate: false);
            if (responseCode == ResponseCode.Success)
                responseCode = HaspDataStorageApi.ValidateAllCalibrations();
            return responseCode;
        }

        private ResponseCode UpdateHaspDataAllParameters()
        {
            if (HaspDataStorageApi == null)
            {
                Logger.Log(LogLevel.Information, "HASP api is null!");
                return ResponseCode.HaspIsDisconnected;
            }
            Logger.Log(LogLevel.Information, "Start update all parameters in hasp");

            ResponseCode responseCode = HaspDataStorageApi.WriteToHaspAllParameters(forceUpdate: false);
            if (responseCode == ResponseCode.Success)
                responseCode = HaspDataStorageApi.ValidateAllParameters();
            return responseCode;
        }

        private bool CanUpdateCounter()
        {
            if (HaspDataStorageApi == null)
            {
                Logger.Log(LogLevel.Information, "HASP api is null!");
                return false;
            }

            // Counter writes are allowed only while all dongle data is valid. With no dongle API,
            // counters are never writable except through forceUpdateByHasp.
            return HaspDataStorageApi.HaspAllDataIsValid;
        }

        /// <summary>
        /// With no dongle API, nothing is treated as backed up, so callers silently skip the dongle
        /// write.
        /// </summary>
        private bool IsBackupToHasp(string calibrationMode)
        {
            if (HaspDataStorageApi == null)
            {
                Logger.Log(LogLevel.Information, "HASP api is null!");
                return false;
            }

            return HaspDataStorageApi.IsBackupToHasp(calibrationMode);
        }

        private bool IsBackupToHasp(ParameterIDs parameter)
        {
            if (HaspDataStorageApi == null)
            {
                Logger.Log(LogLevel.Information, "HASP api is null!");
                return false;
            }

            return HaspDataStorageApi.IsBackupToHasp(parameter);
        }
        private bool IsBackupToHasp(CounterIDs counter)
        {
            if (HaspDataStorageApi == null)
            {
                Logger.Log(LogLevel.Information, "HASP api is null!");
                return false;
            }

            return HaspDataStorageApi.IsBackupToHasp(counter);
        }

        #endregion

        public void ClearDatabase()
        {
            _parameterRepository.Clear();
        }


        #region disposable

        /// <summary>
        /// Releases the resources and unregisters from the printer clients.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // The object is unregistered on dispose, in case a GetPrinterParameters reply
                // never arrived. Printer must be set when disposing.
                Printer.RemoveFromPrinterClients(this);
            }
        }

        #endregion

        public IMaterialData GetMaterialByLicenseName(string materialLicenseName)
        {
            return _parameterDomination.GetMaterialByLicenseName(materialLicenseName);
        }

        public void SanityDropWeight()
        {
            Logger.Log(LogLevel.Information, "Enter SanityDropWeight");
            var calibrationData = GetCalibration("SingleDrop");
            var dropWeightOrg = new float[calibrationData.PrintheadDropWeightArr.Length];
            Array.Copy(calibrationData.PrintheadDropWeightArr, dropWeightOrg, calibrationData.PrintheadDropWeightArr.Length);

            Logger.Log(LogLevel.Information, $"DropWeightArr before set {dropWeightOrg} = [{string.Join<float>(",", dropWeightOrg)}]");
            // The drop weights are rewritten only when the helper detects nanogram units. The
            // array is changed in place, so it is copied first.
            if (ParameterReadHelper.DropWeightIsInNanoGram(dropWeightOrg))
            {
                ParameterReadHelper.TestAndSetDropWeight(dropWeightOrg);

                Logger.Log(LogLevel.Information, $"DropWeightArr after set {dropWeightOrg} = [{string.Join<float>(",", dropWeightOrg)}]");
                calibrationData.PrintheadDropWeightArr = dropWeightOrg;
                // bypassCache is left false here, so the dongle is not written at this point. The
                // following commit writes the database and the dongle calibrations together.
                var retID = AddUpdateCalibration(calibrationData, bypassWriteToHasp: true);
                CommitCacheCalibrationsTable();
                Logger.Log(LogLevel.Information, retID.Equals(1) ? "UpdateCalibrationData SanityDropWeight in DB - success" : "UpdateCalibrationData SanityDropWeight in DB - failure");
            }
        }

        public ResponseCode SetVirtualChannelsDefinitions(IVirtualChannelData[] virtualChannelsData)
        {
            return _parameterRepository.SetVirtualChannelsDefinitions(virtualChannelsData);
        }

        public IVirtualChannelData[] GetVirtualChannelsDefinitions()
        {
            return _parameterRepository.GetVirtualChannelsDefinitions();
        }

        public ResponseCode UpdateDifferentMachinesTypeParametersAfterUpgrade()
        {
            Logger.Log(LogLevel.Information, "Clear VirtualChannelsDefinitionsTable");
            // Each step runs only after the previous one succeeded. Any failure returns
            // DatabaseError and skips the rest.
            ResponseCode responseCode = _parameterRepository.ClearVirtualChannelsDefinitionsTable();
            responseCode = (responseCode == ResponseCode.Success) ? _parameterRepository.UpdateDifferentMachinesTypeParametersAfterUpgrade() : ResponseCode.DatabaseError;

            responseCode = (responseCode == ResponseCode.Success) ? _parameterRepository.ResetLoadCellParameters() : ResponseCode.DatabaseError;
            Logger.Log(LogLevel.Information, responseCode == ResponseCode.Success ? "Successful Clear VirtualChannelsDefinitionsTable and UpdateDifferentMachinesTypeParametersAfterUpgrade;" : "Failed Commit Cache Tables;");
            return responseCode;
        }

        /// <summary>
        /// The queues of the manager executer.
        /// </summary>
        private enum ManagerQueues
        {
            GeneralMessageQueue = 0,
            /// <summary>
            /// NumOfQueues must stay one past the last queue index, because the executer is sized
            /// from it.
            /// </summary>
            NumOfQueues = 1,
        }
    }
}
