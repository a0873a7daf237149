/*
 * Runs a two-stage check on a calibration CSV file in the platform data folder, chosen by the
 * configured wizard stage. Stage 1 branches Ok when the file exists. Stage 2 reads the file and
 * branches Ok only when every listed parameter name and value parses and none of a fixed group of
 * twelve parameters differs from its current value by more than 0.2. Any other stage leaves the
 * result true and takes the Ok branch.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Microsoft.VisualBasic.FileIO;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
    public class IsGeoCalibFileExist : ConditionalOperation, IIsGeoCalibFileExist
    {
        public IsGeoCaliFileExistStage WizardStage { get; }
        private string _path;
        private readonly IParameterManager _parameterManager;
        /// <summary>
        /// Largest allowed absolute difference for the checked parameters in stage 2.
        /// </summary>
        private const float GeoCalibDeltaValue = 0.2f;
        public IsGeoCalibFileExist(IIsGeoCalibFileExistConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.IsGeoCalibFileExist, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }
            if (configuration.IsValid == false)
            {
                throw new ArgumentOutOfRangeException("configuration");
            }
            
            if (printManager == null)
            {
                throw new ArgumentNullException("printManager");
            }

            WizardStage = configuration.WizardStage;
            _parameterManager = parameterManager;
            // The file name parameter is read once here, so a later change to it does not move the
            // path this instance checks.
            _path = Path.Combine(PlatformSettings.DataFolderPath, _parameterManager.GetStringValue(ParameterIDs.GeoCalibFileName, false));
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running " + this.DisplayName + " ");
            await Task.Delay(0, cancellationToken);

            // Starts true, so a stage outside the two handled cases selects Ok.
            var ruleResult = true;

            switch (WizardStage)
            {
                case IsGeoCaliFileExistStage.Stage_1_IsGeoCalibFileExistInFolder:
                    ruleResult = IsGeoCalibFileExistInFolder();
                    break;
                case IsGeoCaliFileExistStage.Stage_2_IsGeoCalibFileBigDeviation:
                    ruleResult = IsGeoCalibFileParametersValuesDeviationAreBig();
                    break;
            }
            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;
            return new OperationResult(true, NextOperationIndex);
        }

        private bool IsGeoCalibFileExistInFolder()
        {
            Logger.Log(LogLevel.Debug, "------------- running stage 1-------------");
            var val = File.Exists(_path);
            Logger.Log(LogLevel.Debug, $"-----result of exist file checking is: {val} --------");
            return val;
        }

        /// <summary>
        /// Returns true, and so selects Ok, when no deviation is too big and the file reads without
        /// error.
        /// </summary>
        private bool IsGeoCalibFileParametersValuesDeviationAreBig()
        {
            Logger.Log(LogLevel.Debug, "------------- running stage 2-------------");
            return ValidValues();
        }
        private string FixReferencePixelYoffset(string paramValue)
        {
            var val = "0.0";
            var delta = ParameterManager.GetFloatValue(ParameterIDs.ReferenceLinePixelOffset, false);
            if (float.TryParse(paramValue, out var floatPixelOffset))
            {
                floatPixelOffset += delta;
                val = floatPixelOffset.ToString();
            }
            return val;
        }
        private bool IsDeltaBig(float currValue, float newValue)
        {
            // Strictly greater: current 1.0 and new 1.1 is not big, while 1.0 and 1.5 is.
            return Math.Abs(currValue - newValue) > GeoCalibDeltaValue;
        }

        private bool ValidValues()
        {
            // Opening the file sits outside the try below, so a missing or unreadable file throws
            // to the caller instead of returning false.
            using (TextFieldParser parser = new TextFieldParser(_path))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
    
                while (!parser.EndOfData)
                {
                    // ReadLine returns the raw line, which is split on commas below, so the
                    // parser's own field handling does not apply.
                    var claims = parser.ReadLine();
                    if (claims == null)
                    {
                        continue;
                    }

                    // Any line containing the text Parameter is skipped, which passes over a
                    // header row.
                    if (claims.Contains("Parameter"))
                    {
                        continue;
                    }

                    var claimItems = claims.Split(',');

                    // Lines with fewer than two fields are ignored, and fields after the second
                    // are not used.
                    if (claimItems.Length < 2)
                    {
                        continue;
                    }

                    var parameterId = claimItems[0];
                    var paramValue = claimItems[1];
                    try
                    {
                        // An unrecognized name fails the whole check at once. Enum.TryParse also
                        // accepts numeric text, which maps to the enum value with that number.
                        if (!Enum.TryParse(parameterId, out ParameterIDs paramID))
                        {
                            Logger.Log(LogLevel.Fatal, "Exception thrown during " + this.DisplayName + ". " +"Please check parameter names in the csv file.");
                            return false;
                        }
                        
                        var currValue = ParameterManager.GetFloatValue(paramID, false);

                        // A value that is not a float makes float.Parse throw, and the catch below
                        // turns that into a false result.
                        var newValue = float.Parse(paramValue);

                        // Exact float equality: equal values are skipped without logging.
                        if (!newValue.Equals(currValue))
                        {
                            switch (paramID)
                            {
                                case ParameterIDs.POV1A: 
                                case ParameterIDs.POV2A:
                                case ParameterIDs.POV3A:
                                case ParameterIDs.POV4A:
                                case ParameterIDs.POV1B:
                                case ParameterIDs.POV2B:
                                case ParameterIDs.POV3B:
                                case ParameterIDs.POV4B:
                                case ParameterIDs.POV1C:
                                case ParameterIDs.POV2C:
                                case ParameterIDs.POV3C:
                                case ParameterIDs.POV4C:
                                    if (IsDeltaBig(currValue, newValue))
                                    {
                                        Logger.Log(LogLevel.Debug, $"{DisplayName} -The value of parameter {parameterId} is : {paramValue} , Big Deviation");
                                        return false;
                                    }
                                    break;
                                // Parameters outside the group are not range-checked; a differing
                                // value is only logged.
                                default:
                                    break;
                            }
                            Logger.Log(LogLevel.Debug, $"{DisplayName} - parameter {parameterId} , Updated value: {paramValue}");
                        }
                    }
                    catch (Exception ex)
                    {
                         Logger.Log(LogLevel.Fatal, "Exception thrown during " + this.DisplayName);
                         Logger.Log(ex);
                         return false;
                    }
                }
                // Every line passed, or the file had no data lines, so the check succeeds.
                return true;
            }
        }
    }
}
