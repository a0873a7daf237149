/*
 * Loads a JSON travel plan from disk, validates it, and turns its header fields into a
 * PrintJobData. InitializeFromFile reads and parses the file, keeps the path and the parsed
 * object, and returns true only when ParsePlan yields data. GetTravels, IsRepetitiveTravels and
 * GetBinFiles then answer from that stored plan. Every field is read from a "request" object when
 * the plan has one, and from the root otherwise. Validation stops at the first problem and reports
 * it through the error text.
 */
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Hardware;
using Common.Hardware.Enums;
using Common.Services;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Wrappers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common.Business.Models.PrintJobs
{
    public class TravelPlanParser : ITravelPlanParser, IPlanParser
    {
        /// <summary>
        /// The only plan version ParsePlan accepts.
        /// </summary>
        private const int PlanVersion = 2;

        private readonly IFileSystem _fileSystem;

        private string _printFilePath;
        private JObject _plan;
        private readonly IParameterManager _parameterManager;
        private readonly IMaterialManager _materialManager;
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// Channel count, read once; the theseDrops array of every travel must have exactly this
        /// many entries.
        /// </summary>
        private readonly int _numChannels;

        public TravelPlanParser(IFileSystem fileSystem, IParameterManager parameterManager, IMaterialManager materialManager, IMachineConfiguration machineConfiguration)
        {
            if (fileSystem == null) throw new ArgumentNullException(nameof(fileSystem));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

            _fileSystem = fileSystem;
            _parameterManager = parameterManager;
            _materialManager = materialManager;
            _machineConfiguration = machineConfiguration;
            _numChannels = _machineConfiguration.NumberOfChannels;
        }

        public PrintJobData PrintJobData { get; private set; }

        public bool InitializeFromFile(string printFilePath, uint printJobId, string currentMode, out string error)
        {
            // Cleared first, so that after a missing file GetBinFiles returns null.
            _printFilePath = null;

            if (!_fileSystem.FileExists(printFilePath))
            {
                error = "File not found";
                Logger.Log(LogLevel.Error, error + ": " + printFilePath);

                return false;
            }
            _printFilePath = printFilePath;

            try
            {
                // A parse failure is caught and reported as an error, leaving PrintJobData as it
                // was.
                _plan = JObject.Parse(_fileSystem.FileReadAllText(_printFilePath));
            }
            catch (Exception ex)
            {
                error = "Error parsing file";
                Logger.Log(LogLevel.Error, error + ": " + _printFilePath);
                Logger.Log(ex);
                return false;
            }

            // A null result means validation failed, and error names the cause.
            PrintJobData = ParsePlan(_printFilePath, _plan, currentMode, out error);

            return PrintJobData != null;
        }

        /// <summary>
        /// Travels come from request.travels when a request property exists, and from the root
        /// travels array otherwise; a missing array gives an empty list. Travels without an id are
        /// kept here, and ParsePlan rejects them.
        /// </summary>
        public IList<JToken> GetTravels(int firstTravelId)
        {
            // This returns null when no plan is loaded. Otherwise it returns the travels whose id
            // is missing or at least firstTravelId, in file order.
            return _plan == null ?
                null : _plan.Property("request") != null ? (_plan["request"]["travels"] ?? new JArray())
                .Where(t => t["id"] == null || (int)t["id"] >= firstTravelId)
                .ToList()
                : (_plan["travels"] ?? new JArray())
                .Where(t => t["id"] == null || (int)t["id"] >= firstTravelId)
                .ToList();
        }

        public bool IsRepetitiveTravels()
        {
            bool isRepetitive = false;
            try
            {
                // Only a value of exactly 1 counts as repetitive. A missing key yields a null
                // token whose cast throws, and with no plan loaded the Property call throws; both
                // are caught and give false.
                uint numOfTravels = _plan.Property("request") != null ?  (uint)_plan["request"]["repetitive_travels"] : (uint)_plan["repetitive_travels"];
                if (numOfTravels == 1)
                isRepetitive = true;
                Logger.Log(LogLevel.Warning, $"isRepetitive= {isRepetitive}");
            }
            catch (Exception)
            {
                Logger.Log(LogLevel.Warning, $"Some problem to find NumOfTravels from file numOfRavels= {isRepetitive} ");
            }
            
            return isRepetitive;
        }

        public IList<string> GetBinFiles(int firstTravelId)
        {
            if (_printFilePath == null) return null;

            var printDirectory = _fileSystem.PathGetDirectoryName(_printFilePath);

            // For example, a plan in /jobs/a with bin_file_name t001 maps to /jobs/a/t001.bin;
            // there is one path per travel from firstTravelId on.
            var binFiles = GetTravels(firstTravelId)
                .Select(travel => Path.Combine(printDirectory, travel["bin_file_name"].Value<string>() + ".bin"))
                .ToList();

            return binFiles;
        }

        private PrintJobData ParsePlan(string printFilePath, JObject plan, string currentMode, out string error)
        {
            error = null;

            // Each required field is read in its own try, so the error names the field that is
            // missing or cannot be converted.
            try
            {
                int version = plan.Property("request") != null ? (int)plan["request"]["version"] : (int)plan["version"];
                if (version != PlanVersion)
                {
                    error = "Plan version mistamch, expect " + PlanVersion + ", actual " + version;
                    return null;
                }
            }
            catch (Exception)
            {
                error = "Plan missing version";
                return null;
            }

            float platterSpeed;
            try
            {
                platterSpeed = plan.Property("request") != null ? (float)plan["request"]["platter_speed_rps"] : (float)plan["platter_speed_rps"];
            }
            catch (Exception)
            {
                error = "Plan missing platter_speed_rps";
                return null;
            }

            float rollerSpeed;
            try
            {
                rollerSpeed = plan.Property("request") != null ? (float)plan["request"]["roller_speed_rps"] : (float)plan["roller_speed_rps"];
            }
            catch (Exception)
            {
                error = "Plan missing roller_speed_rps";
                return null;
            }

            float encoderDivide;
            try
            {
                encoderDivide = plan.Property("request") != null ? (float)plan["request"]["encoder_divide"] : (float)plan["encoder_divide"];
            }
            catch (Exception)
            {
                error = "Plan missing encoder_divide";
                return null;
            }

            uint firesPerRev;
            try
            {
                firesPerRev = plan.Property("request") != null ? (uint)plan["request"]["fires_per_rev"] : (uint)plan["fires_per_rev"];
            }
            catch (Exception)
            {
                error = "Plan missing fires_per_rev";
                return null;
            }

            var mode = _parameterManager?.GetPrintMode(currentMode);

            // Fires per revolution times platter revolutions per second must be within 1 of the
            // mode's FireFrequency: 1000 × 10 = 10000 passes against 10000.5 but not against
            // 10002. With no mode, the check is skipped.
            if (mode != null && Math.Abs(firesPerRev * platterSpeed - mode.FireFrequency) > 1)
            {
                error = "Computed fire frequency incompatible with mode";
                return null;
            }

            float startHeightOffset;
            try
            {
                startHeightOffset = plan.Property("request") != null ? (float)plan["request"]["start_height_offset_microns"] : (float)plan["start_height_offset_microns"];
            }
            catch (Exception)
            {
                error = "Plan missing start_height_offset_microns";
                return null;
            }

            // Need to convert this to a nullable. Will set this value if it is in the json plan
            // file.
            float? firstLayerPlatterPosition = null;
            // Presence is checked where the value is read: in "request" whenever "request"
            // exists.
            if (plan.Property("request") != null ? plan["request"]["first_layer_platter_position"] != null : plan["first_layer_platter_position"] != null)
            {
                firstLayerPlatterPosition = plan.Property("request") != null ? (float)plan["request"]["first_layer_platter_position"] : (float)plan["first_layer_platter_position"];
            }

            // Takes travels with ids of 1 and up, or with no id; an empty list rejects the plan.
            var travels = GetTravels(1);
            if (!travels.Any())
            {
                error = "File contains no travels";
                return null;
            }

            var parentDir = Path.GetDirectoryName(printFilePath);
            // Path.GetDirectoryName returns null for a root path or a null input, and that is
            // rejected.
            if (parentDir == null)
            {
                error = "Invalid print file path: " + printFilePath;
                return null;
            }

            // Take ZAxisMicrons from the first travel
            float zAxisMicrons = -1;
            foreach (var travel in travels)
            {
                if (travel["id"] == null)
                {
                    error = "Travel with no ID found in file";
                    return null;
                }

                if (travel["theseDrops"] == null)
                {
                    error = "Travel with no 'theseDrops' found in file";
                    return null;
                }

                // theseDrops must deserialize to an int array with one entry per channel.
                var theseDrops = travel["theseDrops"].ToObject<int[]>();
                if (theseDrops.Length != _numChannels)
                {
                    error = "Travel with invalid number of 'theseDrops' found in file";
                    return null;
                }

                var binFilePath = Path.Combine(parentDir, (string)travel["bin_file_name"] + ".bin");

                // The first non-negative z_axis_move_microns is kept; because the start value is
                // -1, a negative value moves the search on to the next travel.
                if (zAxisMicrons < 0) zAxisMicrons = (float)travel["z_axis_move_microns"];

                // Each travel's bin file must already exist in the plan's directory.
                if (!_fileSystem.FileExists(binFilePath))
                {
                    error = "Print file not found: " + binFilePath;
                    return null;
                }
            }

            // Building the data can still fail in the helper, and that is reported as its own
            // error.
            var printJobData = PrintJobHelper.CreatePrintJobData(_parameterManager, _materialManager, printFilePath,
                platterSpeed, rollerSpeed, zAxisMicrons, encoderDivide, firesPerRev, firstLayerPlatterPosition, startHeightOffset, currentMode, _machineConfiguration);

            if (printJobData == null)
            {
                error = "Cannot create PrintJobData for the job from file: " + printFilePath;
                return null;
            }

            return printJobData;
        }
    }
}
