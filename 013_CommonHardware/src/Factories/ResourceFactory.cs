/*
 * Maps a decoded board reply to a resource object by its resource name and action. CreateResource
 * hands the reply's parts to Create and copies the reply's error code onto the result when it
 * derives from Resource. Create first handles the two replies built from the error code alone,
 * then returns null for a missing body, then dispatches on a "resource/action" key. Unknown pairs,
 * and guarded cases whose field is absent, also give null. The three helpers read optional fields
 * with nullable casts and defaults, so partial replies still build a resource.
 */
using System;
using System.Linq;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Resources;
using Common.Services;
using Common.Utilities;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Factories
{
    /// <summary>
    /// Turns the board's JSON replies into resources by their resource and action.
    /// </summary>
    public class ResourceFactory : IResourceFactory
    {
        /// <summary>
        /// Returns null for a reply that carries no resource, e.g. a bare acknowledgement.
        /// </summary>
        public IResource CreateResource(IJsonResponseMessage response)
        {
            // A null reply is a caller error, whereas a null body inside a reply is not.
            if (response == null) throw new ArgumentNullException(nameof(response));

            var resource = Create(response.Resource, response.Action, response.Response, response.Error);
            // Done after construction for each Resource-derived result, so their constructors need
            // not take the error code; other IResource implementations are returned unchanged.
            if (resource is Resource result) result.Error = response.Error;
            return resource;
        }

        private static IResource Create(string resource, string action, JObject response, uint error)
        {
            // These two are decided before the null-body check because they use only the error
            // code, e.g. a Travels reply with error 0 gives a successful TravelAppendResource even
            // with no body.
            switch (resource)
            {
                case Json.FirmwareUpdateStatus:
                    return new FirmwareUpdateResource((FirmwareUpdateStatus)error);
                case Json.Print when action == Json.Travels:
                    return new TravelAppendResource(error == 0);
            }

            // Every case below reads the body.
            if (response == null) return null;

            // The key joins both names with a slash, e.g. a System reply with a Status action
            // matches Json.System + "/" + Json.Status.
            switch ($"{resource}/{action}")
            {
                case Json.System + "/" + Json.Status:
                    return CreateSystemStatus(response);
                case Json.System + "/" + Json.CartridgesStatus:
                    return new CartridgesStatusResource(response);
                case Json.Utils + "/" + Json.Version:
                    return CreateVersion(response);
                case Json.Utils + "/" + Json.PumpOrder:
                    // This resource also receives the raw error code.
                    return new UtilsPumpOrderResource(response[Json.PumpOrder].ToList(), error);
                case Json.Utils + "/" + Json.Batch:
                    return new BatchResultResource(response[Json.Result]);
                case Json.Print + "/" + Json.TravelDone:
                    // These non-nullable casts have no default, so the travel id and the platter
                    // position must be in the body.
                    return new PrintTravelDoneResource((int)response[Json.TravelId], (float)response[Json.PlatterAbsolutePosition]);
                case Json.Print + "/" + Json.TravelDoneSync:
                    return new PrintTravelDoneSyncResource((int)response[Json.TravelId], (float)response[Json.PlatterAbsolutePosition]);
                case Json.Print + "/" + Json.MainBoadTravelQueueEmpty:
                    return new MainBoardTravelQueueEmptyeResource();
                // Without a travel id the guard fails and the reply falls through to default,
                // giving null; the two error handler cases behave the same way without an Errors
                // field.
                case Json.Print + "/" + Json.EnteringScheduledIJM when response[Json.TravelId] != null:
                    return new LastTravelBeforeIjmResource((int)response[Json.TravelId]);
                case Json.Mech + "/" + Json.PlatterMoveZ:
                    return new MechPlatterMoveZResource((float)response[Json.PlatterAbsolutePosition]);
                case Json.Parameter + "/" + Json.Get:
                    // Scalar properties become their plain .NET values, while objects and arrays
                    // stay as JSON tokens.
                    return new ParameterValueResource(response.Properties()
                        .ToDictionary(p => p.Name, p => p.Value is JValue value ? value.Value : p.Value));
                case Json.ErrorHandler + "/" + Json.GetAll when response[Json.Errors] != null:
                    return new FirmwareErrorsResource(response[Json.Errors]);
                case Json.ErrorHandler + "/" + Json.GetActive when response[Json.Errors] != null:
                    return new ActiveFirmwareErrorsResource(response[Json.Errors]);
                case Json.Hdb + "/" + Json.HeadboardInfoRead:
                    return new HeadboardInfoResource(response);
                case Json.Hdb + "/" + Json.HeadSerialNumberRead:
                    return new HeadSerialNumberResource(response);
                case Json.Hdb + "/" + Json.HeadInfoRead:
                    return new PrintheadInfoResource(response);
                case Json.Axis + "/" + Json.GetLookupTable:
                    return new AxisTablesResource(response);
                case Json.Cartridge + "/" + Json.GmReadBlock:
                // Both read actions share one resource built from the same data field.
                case Json.Cartridge + "/" + Json.GmCmdReadBlock:
                    return new GmReadDataResource(response[Json.GmData]);
                case Json.Cartridge + "/" + Json.GmWriteBlockPoll:
                    // The timeout field is an integer, and any non-zero value counts as timed out.
                    return new GmWriteBlockPollResultResource((byte)response[Json.Result], (int)response[Json.Timeout] != 0);
                case Json.Cartridge + "/" + Json.GmWriteBlockVerify:
                    return new GmWriteBlockVerifyResultResource((bool)response[Json.Verified]);
                case Json.Log + "/" + Json.Log:
                    return CreateLog(response);
                default:
                    return null;
            }
        }

        private static IResource CreateSystemStatus(JObject response)
        {
            // The printer object and the timestamp may be missing; each absent printer field
            // becomes 0 or false.
            var status = response[Json.Status];
            var printer = status[Json.Printer];
            var timestamp = status[Json.Timestamp];
            // The timestamp is passed both as a value and as a presence flag, so a missing
            // timestamp and a real 0 can be told apart.
            return new SystemStatusResource(
                (PrinterStatus)((int?)printer?[Json.State] ?? 0),
                (HeaterState)((int?)printer?[Json.HeaterState] ?? 0),
                (bool?)printer?[Json.PowerButtonPressed] ?? false,
                (uint?)timestamp ?? 0,
                timestamp != null,
                (bool?)status[Json.RunningBootloader] ?? false,
                (int?)printer?[Json.OnTimeRunningSystem] ?? 0,
                response,
                (bool?)printer?[Json.BofaIsInstalled] ?? false,
                (bool?)printer?[Json.RollerBathIsInPlace] ?? false,
                (float?)printer?[Json.ScaleWeight] ?? 0f,
                (bool?)printer?[Json.CabinetFloodOk] ?? false,
                (bool?)printer?[Json.ScaleSimulatedHardware] ?? false);
        }

        private static IResource CreateVersion(JObject response)
        {
            // Missing sub-objects give null strings and 0 numbers in their resources rather than
            // failing.
            var headboard = response[Json.Headboard];
            var tmb = response[Json.Tmb];
            var daughterBoard = response[Json.DaughterBoard];
            // The expansion board string is split on spaces for its second and third words, e.g.
            // "EB 1.2 r3" gives 1.2 and r3; a missing value splits to one empty word, so both end
            // up empty.
            var expansionBoard = ((string)response[Json.ExpansionBoardVersion] ?? string.Empty).Split(' ');
            // The FPGA version is shown as 0x with eight upper-case hex digits, e.g. 6699 gives
            // 0x00001A2B and a missing one gives 0x00000000; a missing timestamp becomes "-1".
            return new VersionResource(
                (string)response[Json.BuildTime],
                (string)response[Json.Branch],
                (string)response[Json.BootRevision],
                (string)response[Json.Compiler],
                (string)response[Json.FirmwareVersion],
                (string)response[Json.PartId],
                (string)response[Json.SerialNumber],
                (bool?)response[Json.HasTcl] ?? false,
                $"0x{((uint?)response[Json.FpgaRtlVersion] ?? 0):X8}",
                new HeadboardResource((int?)headboard?[Json.Version] ?? 0, (int?)headboard?[Json.Year] ?? 0,
                    (int?)headboard?[Json.Month] ?? 0, (int?)headboard?[Json.Day] ?? 0,
                    (int?)headboard?[Json.AgileNumber] ?? 0, (int?)headboard?[Json.AssemblyVersion] ?? 0,
                    (int?)headboard?[Json.DaughterBoardType] ?? 0),
                (string)response[Json.ExpansionBoardVersion] ?? string.Empty,
                new TmbResource((string)tmb?[Json.Id], (string)tmb?[Json.Version], (string)tmb?[Json.Board], (string)tmb?[Json.BoardVersion]),
                new DaughterBoardResource((string)daughterBoard?[Json.Id], (string)daughterBoard?[Json.Version], (string)daughterBoard?[Json.Board]),
                (string)response[Json.BoardRevision],
                (string)response[Json.DaughterBoardType],
                (string)response[Json.ProjectName] ?? string.Empty,
                (string)response[Json.MachineTypeFw] ?? string.Empty,
                (string)response[Json.Timestamp] ?? "-1",
                (string)response[Json.PhConnectionMask],
                (string)response[Json.DtbConnectionMask],
                (string)response[Json.TmbConnectionMask],
                UnixTimeConverter.GetTimeFromUnixTimestamp((uint?)response[Json.MiniBootLoaderVersion] ?? 0),
                UnixTimeConverter.GetTimeFromUnixTimestamp((uint?)response[Json.BootLoaderVersion] ?? 0),
                expansionBoard.Length > 2 ? expansionBoard[2] : string.Empty,
                expansionBoard.Length > 1 ? expansionBoard[1] : string.Empty);
        }

        private static IResource CreateLog(JObject response)
        {
            // Case-insensitive parse; an unknown or missing level leaves level at the enum's
            // default value.
            Enum.TryParse((string)response[Json.Level], true, out FirmwareLogLevel level);
            var message = (string)response[Json.Message];
            var timestamp = (long?)response[Json.TimeStamp] ?? 0;
            // Only an explicit true adds file, function and line; false, null or a missing field
            // gives the short form, and a missing line in the long form becomes 0.
            if ((bool?)response[Json.HasDetails] != true)
                return new LogResource(level, message, timestamp);

            return new LogResource(level, message, timestamp, (string)response[Json.File],
                (string)response[Json.Function], (int?)response[Json.Line] ?? 0);
        }
    }
}
