/*
 * Parses a plain-text slice plan and then serves its slice images one at a time.
 * InitializeFromFile reads a header line with an origin and an optional start height offset, then
 * one line per slice. Each slice line names an image file beside the plan, with its offsets and
 * size, and is stored under consecutive keys from zero. The method then builds job metadata and
 * job data from the slice count, the print mode's layer height and the channel material names.
 * GetNextSlice needs a successful initialization first, then walks the stored entries in order
 * through _currentSliceId and reads each image's bytes only when asked.
 */
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Hardware;
using Common.Services;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Wrappers;
using QTD.Common.Utilities.Enums.PrintJob;
using System;
using System.Collections.Generic;
using System.IO;


namespace Common.Business.Models.PrintJobs {
  public class SlicePlanParser : ISlicePlanParser {
    private readonly IFileSystem _fileSystem;
    private readonly IParameterManager _parameterManager;
    private readonly IMaterialManager _materialManager;
    /// <summary>
    /// Layer height from the print mode. InitializeFromFile does not reset it, so when no mode is
    /// found it keeps its earlier value, which is zero on a new instance.
    /// </summary>
    private float _layerThickness;
    /// <summary>
    /// Slice entries keyed 0, 1, 2 in plan line order; GetNextSlice depends on the keys having no
    /// gaps.
    /// </summary>
    private Dictionary<int, SliceFileInfo> _sliceFiles;
    private string _printFilePath;
    /// <summary>
    /// Key of the slice the next GetNextSlice call returns; reset to zero on each initialization.
    /// </summary>
    private int _currentSliceId;
    private readonly IMachineConfiguration _machineConfiguration;

    #region public

    public SlicePlanParser(IFileSystem fileSystem,
                           IParameterManager parameterManager,
                           IMaterialManager materialManager,
                           IMachineConfiguration machineConfiguration) {
      _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
      _parameterManager = parameterManager ?? throw new ArgumentNullException(nameof(parameterManager));
      _materialManager = materialManager ?? throw new ArgumentNullException(nameof(materialManager));
      _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));
    }

    /// <summary>
    /// Returns false with a message in error on any failure; the first line must be the header and
    /// every later line a slice line.
    /// </summary>
    public bool InitializeFromFile(string printFilePath, uint jobId, string currentMode, out string error) {
      error = null;
      // State is reset first so a failed parse leaves no slices to serve; PrintJobData and
      // PrintJobMetadata are not cleared and keep earlier values until a run succeeds.
      _printFilePath = null;
      _currentSliceId = 0;
      _sliceFiles = new Dictionary<int, SliceFileInfo>();
      // Slice file names in the plan are resolved against this folder; GetDirectoryName yields
      // null for a root path, which leaves no folder to combine with.
      string directory = Path.GetDirectoryName(printFilePath);
      if (directory == null)
      {
        error = $"Invalid print file path: {printFilePath}";
        Logger.Log(LogLevel.Error, $"{error}: {printFilePath}");
        return false;
      }
      if (!_fileSystem.FileExists(printFilePath)) {
        error = "File not found";
        Logger.Log(LogLevel.Error, $"{error}: {printFilePath}");
        return false;
      }
      _printFilePath = printFilePath;
      bool firstLine = true;
      bool header = false;
      int count = 0;
      float x0 = 0f;
      float y0 = 0f;
      float z0 = 0f;
      float startHeightOffsetMicrons = 0;

      using (StreamReader sr = new StreamReader(_printFilePath)) {
        string line;
        while ((line = sr.ReadLine()) != null) {
          // Splitting on single spaces turns doubled spaces into empty tokens, which changes the
          // token count and makes the line fail the length checks below.
          string[] split = line.Split(' ');
          if (firstLine) {
            // A header of '* 10.5 20 0 150' gives five tokens: origin 10.5, 20, 0 and a start
            // offset of 150. A header of '* 10.5 20 0' has four tokens and leaves the offset at
            // zero.
            if (split.Length == 4 || split.Length == 5) {
              if (split[0] != "*") {
                error = $"No SDI header found";
                Logger.Log(LogLevel.Error, $"{error}: {printFilePath}");
                return false;
              }
              if (!float.TryParse(split[1], out x0) ||
                  !float.TryParse(split[2], out y0) ||
                  !float.TryParse(split[3], out z0)) {
                error = "Error parsing header";
                Logger.Log(LogLevel.Error, error + ": " + printFilePath);
                return false;
              }

              // An unparsable fifth token is not an error; the offset just stays zero.
              if (split.Length >= 5 && float.TryParse(split[4], out float startHeightOffset))
              {
                startHeightOffsetMicrons = startHeightOffset;
                Logger.Log(LogLevel.Debug, $"setting startHeightOffsetMicrons to {startHeightOffsetMicrons}");
              }
              else
              {
                Logger.Log(LogLevel.Debug, "No start height offset found");
              }

              header = true;
            }
            else {
              error = "No SDI header found";
              Logger.Log(LogLevel.Error, $"{error}: {printFilePath}");
              return false;
            }
            firstLine = false;
            continue;
          }

          // The line 'slice_000.png 12 34 480 640' gives offsetX 12, offsetY 34, height 480 and
          // width 640, so the file lists height before width while SliceFileInfo takes width
          // first. Any other token count, including a blank line, ends parsing with an error.
          if (split.Length == 5) {
            string filename = split[0];
            string filepath = Path.Combine(directory, filename);
            // Each listed image is checked now, so a missing file fails initialization instead of
            // a later GetNextSlice call.
            if (!_fileSystem.FileExists(filepath)) {
              error = "Print file not found: " + filepath;
              Logger.Log(LogLevel.Error, error + ": " + printFilePath);
              return false;
            }

            if (!int.TryParse(split[1], out int offsetX) ||
                !int.TryParse(split[2], out int offsetY) ||
                !int.TryParse(split[3], out int height) ||
                !int.TryParse(split[4], out int width)) {
              error = "Error parsing file";
              Logger.Log(LogLevel.Error, error + ": " + printFilePath);
              return false;
            }

            SliceFileInfo sliceFile = new SliceFileInfo(filepath, offsetX, offsetY, width, height);
            _sliceFiles.Add(count, sliceFile);
            count++;
            continue;
          }

          error = "Error parsing file";
          Logger.Log(LogLevel.Error, error + ": " + printFilePath);
          return false;
        }
      }

      // This is false only when the plan is empty, because the first line either sets header or
      // returns.
      if (!header) {
        error = "No SDI header found";
        Logger.Log(LogLevel.Error, $"{error}: {printFilePath}");
        return false;
      }

      if (count == 0) {
        error = "No slices found";
        Logger.Log(LogLevel.Error, $"{error}: {printFilePath}");
        return false;
      }

      var printModeData = _parameterManager.GetPrintMode(currentMode);

      if (printModeData != null) {
        _layerThickness = printModeData.LayerHeight;

      }
      else {
        Logger.Log(LogLevel.Trace, $"printModeParameters = null for mode {currentMode}");
      }
      
      // Total height is the slice count times the layer height, so 200 slices at 50 pass 10000 to
      // the conversion.
      float totalHeight = PrinterCalculations.MicronsToMillimeters(count*_layerThickness);
      // One name per material channel, in the manager's channel order.
      string[] materialNames = new string[_materialManager.ChannelCount];
      for (int channelIndex = 0; channelIndex < _materialManager.ChannelCount; ++channelIndex)
      {
        materialNames[channelIndex] = _materialManager.GetModelMaterialName(channelIndex);
      }
      
      PrintJobMetadata = new PrintJobMetadata(count, totalHeight, false, false, printFilePath, jobId, x0, y0, z0, materialNames, currentMode, startHeightOffsetMicrons);

      PrintJobData = PrintJobHelper.CreatePrintJobData(_parameterManager, _materialManager, PrintJobMetadata, _machineConfiguration);
      // A null result fails initialization even though the slice map is already filled.
      if (PrintJobData == null) {
        error = "Cannot create PrintJobData";
        Logger.Log(LogLevel.Error, $"{error}: {printFilePath}");
        return false;
      }

      return true;
    }

    public PrintJobData PrintJobData { get; private set; }

    public PrintJobMetadata PrintJobMetadata { get; private set; }

    public Slice GetNextSlice() {
      int sliceId = _currentSliceId;
      // A key past the last slice, or an empty map after a failed initialization, logs and returns
      // default(Slice); with three slices, the fourth call lands here.
      if (!_sliceFiles.ContainsKey(sliceId)) {
        Logger.Log(LogLevel.Error, $"No slice {sliceId} available");
        return default(Slice);
      }

      var sliceFile = _sliceFiles[sliceId];
      // The key advances before the read, so a slice whose bytes cannot be read is skipped and the
      // next call moves on.
      _currentSliceId++;

      byte[] imageData;
      try {
        imageData = _fileSystem.ReadAllBytes(sliceFile.FilePath);
      }
      catch (Exception ex) {
        Logger.Log(LogLevel.Error, "Exception reading file " + sliceFile.FilePath);
        Logger.Log(ex);
        return default(Slice);
      }
      // Every slice gets the same layer thickness; the constructor takes the Y offset before X and
      // height before width.
      return new Slice(imageData, sliceId, _layerThickness, sliceFile.OffsetY, sliceFile.OffsetX, sliceFile.Height, sliceFile.Width, false);
    }
    #endregion
  }
}
