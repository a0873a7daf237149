/*
 * Imports or exports geometrical calibration parameters as CSV files. The constructor resolves the
 * folder and file paths from parameters, creates the field-calibration folder if needed and loads
 * the exportable parameter names from Parameters.csv. Each run either writes those parameters'
 * current values into a CSV in the InputPath folder, or reads name/value pairs from the InputPath
 * file, stores changed values and copies motion-plan files into the field-calibration folder.
 * Outcomes go through the print manager's InputPathValid and DataSavedSuccessfully flags; the run
 * result is false only when an exception reaches DoWork.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Microsoft.VisualBasic.FileIO;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
  internal class GeoCalibration : Primitive, IGeoCalibration, IDataSharingPrimitive
  {
    public  string InputPath { get; set; }
    private readonly string _fieldCalibrationFolderPath;
    private readonly string _geoCalibrationFolderPath;
    private readonly List<string> _exportParametersList;
    public IGeoCalSharedData CalibrationSharedData { get; set; }
    private readonly string _zalneVikFilePath;
    private string _sequenceName;
    private readonly IPrintManager _printManager;

    public GeoCalibration(IGeoCalibrationConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, IMachineConfiguration machineConfiguration)
      : base(OperationPrimitive.GeoCalibration, configuration, printer, errorHandler, parameterManager)
    {
      _printManager = printManager;
      Write = configuration.Write;
      SourceSequencePrimitive = configuration.SourceSequencePrimitive;
      ReadType = configuration.ReadType;
      WriteType = configuration.WriteType;
      InputPath = String.Empty;

      // GetDirectoryName keeps only the directory part of the joined path, so the parameter's last
      // segment is dropped. The installation folder is concatenated without a separator.
      _fieldCalibrationFolderPath = System.IO.Path.GetDirectoryName(PlatformSettings.InstallationFolder + ParameterManager.GetStringValue(ParameterIDs.advancedCalibration_FieldCalibrationPath, false));
      _geoCalibrationFolderPath = System.IO.Path.GetDirectoryName(PlatformSettings.InstallationFolder + ParameterManager.GetStringValue(ParameterIDs.advancedCalibration_GeoCalibrationPath, false));


      _zalneVikFilePath = System.IO.Path.Combine(PlatformSettings.DataFolderPath, ParameterManager.GetStringValue(ParameterIDs.AdvancedCalibration_ImageInputFilePath, false));
    

      EnsureFieldCalibrationFolderPath();
      _exportParametersList = new List<string>();
      GenerateParametersList();
      IsExportParameters = configuration.IsExportParameters;
      IgnorePath = configuration.IgnorePath;
    }

    private void GenerateParametersList()
    {
      // The reader is opened outside the try, so a missing Parameters.csv throws out of the
      // constructor. Errors while reading are logged and leave the list holding the names read so
      // far.
      StreamReader sr = new StreamReader(_geoCalibrationFolderPath + Path.DirectorySeparatorChar + "Parameters.csv");
      try
      {
        while (!sr.EndOfStream)
        {
          var line = sr.ReadLine();
          if (line == null)
            continue;
          var lineItems = line.Split(',');
          // Only the first comma-separated field is kept, and no line is skipped, so a header row,
          // if present, is added too.
          var parameterName = lineItems[0];
          _exportParametersList.Add(parameterName);
        }
      }
      catch (System.Exception exepction)
      {
        Logger.Log(LogLevel.Error, $"Exception thrown during GenerateParametersList");
        Logger.Log(exepction);
        return;
      }
      finally
      {
        sr.Close();
      }
    }

    private void EnsureFieldCalibrationFolderPath()
    {
      if (!Directory.Exists(_fieldCalibrationFolderPath))
      {
        Directory.CreateDirectory(_fieldCalibrationFolderPath);
      }
    }


    public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
    {
      base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
      _sequenceName = sequenceName;
    }

    protected override async Task<bool> DoWork(CancellationToken cancellationToken)
    {
      try
      {
        Logger.Log(LogLevel.Debug, $"********IgnorePath is : {IgnorePath}, IsExportParameters is : {IsExportParameters}");
        Logger.Log(LogLevel.Debug, "********Path is : " + _zalneVikFilePath);
        // IgnorePath replaces any caller-set InputPath with the configured image input file path.
        // Without it, InputPath must be set before the run, since it starts empty.
        if (IgnorePath)
        {
          Logger.Log(LogLevel.Debug, "********InputPath = "+ _zalneVikFilePath);
          InputPath = _zalneVikFilePath;
        }
        Logger.Log(LogLevel.Information, "Running operation " + DisplayName);
        await Task.Run(() =>
        {
          if (IsExportParameters)
          {
            _printManager.InputPathValid = true;
            // In export mode InputPath is treated as a folder, and the output file is written
            // inside it.
            ExportCsv(InputPath);
          }
          else
          {
            if (!File.Exists(InputPath))
            {
              Logger.Log(LogLevel.Debug, "********File not exist in this path");
              _printManager.InputPathValid = false;
              // A missing file is reported only through InputPathValid; the run still returns
              // true.
              return;
            }
            else
            {
              _printManager.InputPathValid = true;
              _printManager.DataSavedSuccessfully = true;
              CsvHandler(InputPath);
              // CopyFieldCalibrationFiles sets the flag back to true when it succeeds, so the
              // import outcome is captured here and a failure is restored afterwards.
              var importSucceeded = _printManager.DataSavedSuccessfully;
              CopyFieldCalibrationFiles(InputPath);
              if (!importSucceeded)
                _printManager.DataSavedSuccessfully = false;
            }
          }
          Logger.Log(LogLevel.Debug, "Geo Calibration - Shared data with primitives that selects Geo Calibration as input.");
        }, cancellationToken);
      }
      catch (Exception e)
      {
        Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
        Logger.Log(e);
        return false;
      }
      return true;
    }

    private void ExportCsv(string inputPath)
    {
      StreamWriter sw = new StreamWriter(inputPath + Path.DirectorySeparatorChar + "ExportedGeometricalParameters.csv");
      try
      {
        foreach (var parameter in _exportParametersList)
        {

          // An unknown name stops the export and marks it failed. Lines already written stay in
          // the file, because the writer is still closed in finally.
          if (!Enum.TryParse(parameter, out ParameterIDs pId))
          {
            Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}. Please check parameter name {parameter}.");
            _printManager.DataSavedSuccessfully = false;
            return;
          }
          else
          {
            var paramValue = ParameterManager.GetFloatValue(pId, false);
            sw.WriteLine(parameter + "," + paramValue.ToString());
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
        Logger.Log(ex);
        _printManager.DataSavedSuccessfully = false;
        return;
      }
      finally
      {
        sw.Close();
      }
      // Success is set only after every listed parameter has been written; early returns skip it.
      _printManager.DataSavedSuccessfully = true;
    }

    private void CsvHandler(string inputPath)
    {
      using (var parser = new TextFieldParser(inputPath))
      {
        parser.TextFieldType = FieldType.Delimited;
        parser.SetDelimiters(",");

        while (!parser.EndOfData)
        {
          //Processing row
          string line = parser.ReadLine();
          if (line == null)
            continue;
          // Any line containing Parameter anywhere is skipped, which is how the header row is
          // passed over.
          if (line.Contains("Parameter"))
            continue;
          // TextFieldParser.ReadLine returns the raw line, so fields are split on commas here
          // without quote handling.
          var rowFields = line.Split(',');
          if (rowFields.Length < 2)
            continue;
          var parameterName = rowFields[0];
          var parameterValue = rowFields[1];
          try
          {
            if (!Enum.TryParse(parameterName, out ParameterIDs pId))
            {
              Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}. Please check parameter names in the csv file.");
              _printManager.DataSavedSuccessfully = false;
              // Rows processed before the unknown name keep their new values, and the input file
              // is not deleted on this path.
              return;
            }
            else
            {
              var paramValue = ParameterManager.GetFloatValue(pId, false);
              // The file value is compared before any adjustment, and only differing parameters
              // are written. A non-numeric value throws here and ends the import as failed.
              if (!float.Parse(parameterValue).Equals(paramValue))
              {

                if (pId == ParameterIDs.PCB_referencePixel_yOffset)
                {
                  // The Y offset is stored shifted by the maximum capture starting Y location. For
                  // example, 12.5 with a start of 100 is saved as 112.5.
                  parameterValue = FixReferencePixelYoffset(parameterValue);
                }
                
                ParameterManager.SetValue(pId, float.Parse(parameterValue), false, false);
                Logger.Log(LogLevel.Debug, $"{DisplayName} - Updated parameter {parameterName} to value: {parameterValue}");
              }

              // The flag is raised after each row, so with no data rows it keeps the value DoWork
              // set before the call.
              _printManager.DataSavedSuccessfully = true;
            }
          }
          catch (Exception ex)
          {
            Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
            Logger.Log(ex);
            _printManager.DataSavedSuccessfully = false;
            return;
          }
        }
      }

      // The file is deleted only when every row was processed without an early return and the
      // configured path was used.
      if (IgnorePath)
      {
        Logger.Log(LogLevel.Debug, "***** set values Finished, delete file in path = " + inputPath);
        File.Delete(inputPath);
      }
    }

    private string FixReferencePixelYoffset(string paramValue)
    {
      string returnedParamValue = "0.0";
      float yFOV = ParameterManager.GetFloatValue(ParameterIDs.PCB_dynamicCalibration_maximum_capture_startingYLocation, false);
      // A value that does not parse falls back to 0.0, without the shift.
      if (float.TryParse(paramValue, out float refPixYOffsetFloat))
      {
        refPixYOffsetFloat = refPixYOffsetFloat + yFOV;
        returnedParamValue = refPixYOffsetFloat.ToString();
      }

      return returnedParamValue;
    }

    private void CopyFieldCalibrationFiles(string inputPath)
    {     
      try
      {
        var pathToImageFolder = Path.GetDirectoryName(inputPath);
        // For a root path GetDirectoryName yields null, so nothing is copied and the flag is left
        // as it was.
        if (pathToImageFolder != null)
        {
          Logger.Log(LogLevel.Debug, $"{DisplayName} - Copy pff files for Field calibartion wizard. ");
          // Only .json and .bin files are considered, and of those only names containing
          // MotionPlan or travel are copied. Both checks are case-sensitive.
          var files = Directory.GetFiles(pathToImageFolder).Where(p => p.EndsWith(".json") || p.EndsWith(".bin")).ToList();
          foreach (var file in files)
          {
            if (!Path.GetFileName(file).Contains("MotionPlan") && !Path.GetFileName(file).Contains("travel"))
              continue;
            // The destination is built by replacing the source folder text with the
            // field-calibration folder, and existing files are overwritten.
            File.Copy(file, file.Replace(pathToImageFolder, _fieldCalibrationFolderPath), true);
            Logger.Log(LogLevel.Debug, $"File : {file} was copied to  {_fieldCalibrationFolderPath} ");
          }
          _printManager.DataSavedSuccessfully = true;
        }
      }
      catch (Exception ex)
      {
        Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
        Logger.Log(ex);
        _printManager.DataSavedSuccessfully = false;
      }
    }

    #region InterfaceImplementation
    public bool Write { get; set; }
    public string SourceSequencePrimitive { get; set; }
    public Type ReadType { get; set; }
    public Type WriteType { get; set; }
    public bool MustGetData { get; set; }
    public bool IsExportParameters { get; set; }
    public bool IgnorePath { get; set; }

    #endregion
  }
}
