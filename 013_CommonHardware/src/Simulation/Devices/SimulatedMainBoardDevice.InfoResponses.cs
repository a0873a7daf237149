/*
 * Builds the canned JSON replies that the simulated main board gives for head info, headboard
 * info, version, pump order, headboard serdes self-test and axis compensation-table queries. It
 * also holds small helpers for packet numbering, whitespace stripping and timed waits. Each reply
 * is built either as a Newtonsoft JObject tree serialized with JsonConvert or as a hand-written
 * interpolated string compacted by RemoveWhitespace, then ASCII-encoded into a
 * JsonResponseMessage. Most values are fixed; the rest come from arguments or from instance state
 * shared with the rest of the partial class, such as _machineType, the bay, channel and cartridge
 * counts, the connection masks and _asyncId. The pump-order builder writes back _numberOfPumps and
 * rebuilds pump status storage, and the version builder regenerates the masks and daughter board
 * type before it reads them.
 */
using System;
using System.Linq;
using System.Text;
using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Devices.Common;
using Actions = Common.Hardware.Json;
using JsonMessageKeys = Common.Hardware.Json;
using JsonStatus = Common.Services.ResponseCode;

namespace Common.Hardware.Simulation.Devices
{
    // ReSharper disable InconsistentNaming
    public partial class SimulatedMainBoardDevice : DisposableModelBase,
        ISimulatedMainBoardDevice
    {
        /// <summary>
        /// Returns a fixed serial number record for one head. The head index is written both as the
        /// numeric "head" field and as the suffix of the number string, so head 3 yields
        /// "SimulatedSerial_3". The method field is set from JsonMethod.Get.
        /// </summary>
        private static IJsonResponseMessage GetHeadsSerialNumber(JsonMethod method, int head)
        {
            // Hardware request this:
            //    { "resource":"hdb","action":"head_info_get_serial_number","method":"get" }
            // Hardware response this:
            //    { "resource":"hdb","action":"head_info_get_serial_number","method":"get","response":{ "serial_number":{ "head":0,"number":"L14C000217       " } } }

            var serial1 = new JObject { { "head", head }, { "number", $"SimulatedSerial_{head}" } };
            // The serial record sits under "serial_number" inside "response", matching the
            // hardware reply shape shown above, so a reader of this message finds head and number
            // two levels down.
            var response = new JObject { { "serial_number", serial1 } };
            var jObject = new JObject
            {
                { "resource", "hdb" },
                { "action", "head_info_get_serial_number" },
                {"method", JsonMethod.Get.ToDescription()},
                {"response", response}
            };
            // JsonConvert emits compact JSON with no indentation. ASCII encoding is enough because
            // every key and value here is plain ASCII; a non-ASCII character would be replaced by
            // a question mark.
            var message = JsonConvert.SerializeObject(jObject);
            var bytes = Encoding.ASCII.GetBytes(message);
            return new JsonResponseMessage(bytes);
        }

        /// <summary>
        /// Produces a head info reply for one head from a fixed template. Apart from the method
        /// description, only the Location field varies, taking the head index, so two heads differ
        /// only in that value. Each reply carries an odd and an even half, each with seconds
        /// printing, microliters printed, a five-entry material log and ten-entry single- and
        /// double-pulse Vpp logs.
        /// </summary>
        private IJsonResponseMessage GetHeadInfoResponse(JsonMethod method, int head)
        {
            // Doubled braces in the interpolated strings become literal JSON braces, while single
            // braces wrap values such as {1234} that are interpolated as numbers. The indentation
            // spaces exist only for readability and are stripped before sending. Vpp readings step
            // by 100 per entry: the odd half runs 24000 to 24900 single and 25000 to 25900 double,
            // and the even half runs 26000 to 26900 and 27000 to 27900, all with timestamps 1233
            // to 1242.
            var message = 
            $"{{" +
            $"  \"{JsonMessageKeys.Resource}\": \"{Json.Hdb}\"," +
            $"  \"{JsonMessageKeys.Action}\": \"{Actions.HeadInfoRead}\"," +
            $"  \"{JsonMessageKeys.Method}\": \"{method.ToDescription()}\"," +
            $"  \"{JsonMessageKeys.Error}\": {(int)JsonStatus.Success}," +
            $"  \"{JsonMessageKeys.Response}\":" +
            $"  {{" +
            $"    \"{JsonMessageKeys.HeadInfo}\": " +
            $"    {{" +
            $"      \"{JsonMessageKeys.Programmed}\": {2655236524}," +
            $"      \"{JsonMessageKeys.InstalledTimestamp}\": {1465479151}," +
            $"      \"{JsonMessageKeys.ReplacedTimestamp}\": {0}," +
            $"      \"{JsonMessageKeys.Location}\": {head}," +
            $"      \"{JsonMessageKeys.OnSeconds1}\": {12345}," +
            $"      \"{JsonMessageKeys.OnSeconds2}\": {12360}," +
            $"      \"{JsonMessageKeys.OddHead}\": {{" +
            $"        \"{JsonMessageKeys.SecondsPrinting}\": {1234}," +
            $"        \"{JsonMessageKeys.MicrolitersPrinted}\": {12}," +
            $"        \"material_log\": [" +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {0}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1233}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {1}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1234}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {2}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1235}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {3}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1236}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {4}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1237}," +
            $"         }}]," +
            $"        \"{JsonMessageKeys.SinglePulseVppLog}\": [" +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24000}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1233}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24100}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1234}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24200}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1235}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24300}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1236}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24400}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1237}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24500}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1238}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24600}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1239}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24700}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1240}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24800}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1241}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {24900}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1242}," +
            $"         }}]," +
            $"        \"{JsonMessageKeys.DoublePulseVppLog}\": [" +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25000}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1233}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25100}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1234}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25200}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1235}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25300}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1236}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25400}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1237}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25500}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1238}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25600}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1239}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25700}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1240}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25800}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1241}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {25900}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1242}," +
            $"         }}]" +
            $"      }}," +
            $"      \"{JsonMessageKeys.EvenHead}\": {{" +
            $"        \"{JsonMessageKeys.SecondsPrinting}\": {1235}," +
            $"        \"{JsonMessageKeys.MicrolitersPrinted}\": {13}," +
            $"        \"material_log\": [" +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {5}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1233}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {6}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1234}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {7}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1235}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {8}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1236}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.Id}\": {9}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1237}," +
            $"         }}]," +
            $"        \"{JsonMessageKeys.SinglePulseVppLog}\": [" +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26000}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1233}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26100}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1234}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26200}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1235}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26300}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1236}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26400}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1237}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26500}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1238}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26600}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1239}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26700}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1240}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26800}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1241}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {26900}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1242}," +
            $"         }}]," +
            $"        \"{JsonMessageKeys.DoublePulseVppLog}\": [" +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27000}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1233}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27100}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1234}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27200}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1235}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27300}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1236}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27400}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1237}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27500}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1238}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27600}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1239}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27700}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1240}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27800}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1241}," +
            $"         }}," +
            $"         {{" +
            $"          \"{JsonMessageKeys.MilliVolts}\": {27900}," +
            $"          \"{JsonMessageKeys.Timestamp}\": {1242}," +
            $"         }}]" +
            $"      }}" +
            $"    }}" +
            $"  }}" +
            $"}}";
   
            // RemoveWhitespace deletes every whitespace character, including any inside quoted
            // string values, so a value added to this template must not rely on spaces surviving.
            return new JsonResponseMessage(Encoding.ASCII.GetBytes(RemoveWhitespace(message)));
        }

        /// <summary>
        /// Builds the headboard info reply from a fixed template; only the method description comes
        /// from the caller. The head install log is an array of three inner arrays, each listing
        /// five serial numbers with install timestamps, counting up from 123L145600 at 123456 to
        /// 123L145614 at 123470.
        /// </summary>
        private IJsonResponseMessage GetHeadboardInfoResponse(JsonMethod method)
        {
            // Values are interpolated without format specifiers, so integers print in their
            // default form with no grouping. The install timestamps are plain literals inside the
            // strings rather than interpolations, so they reach the output unchanged.
            var message =
            $"{{" +
            $"  \"{JsonMessageKeys.Resource}\": \"{Json.Hdb}\"," +
            $"  \"{JsonMessageKeys.Action}\": \"{Actions.HeadboardInfoRead}\"," +
            $"  \"{JsonMessageKeys.Method}\": \"{method.ToDescription()}\"," +
            $"  \"{JsonMessageKeys.Error}\": {(int)JsonStatus.Success}," +
            $"  \"{JsonMessageKeys.Response}\":" +
            $"  {{" +
                $"    \"{JsonMessageKeys.HeadboardInfo}\": " +
                $"    {{" +
                $"      \"{JsonMessageKeys.Programmed}\": {3877879105u}," +
                $"      \"{JsonMessageKeys.MainBoardSerialNumber}\": \"12345678-90ABCDEF-FEDCBA09-87654321\"," +
                $"      \"{JsonMessageKeys.OnSeconds1}\": {12345}," +
                $"      \"{JsonMessageKeys.OnSeconds2}\": {12360}," +
                $"      \"{JsonMessageKeys.SecondsPrinting}\": {123}," +
                $"      \"{JsonMessageKeys.FatalErrorCode}\": {0}," +
                $"      \"{JsonMessageKeys.HeadInstallLog}\":" +
                $"        [" +
                $"          [" +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145600\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123456" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145601\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123457" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145602\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123458" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145603\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123459" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145604\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123460" +
                $"            }}" +
                $"          ]," +
                $"          [" +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145605\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123461" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145606\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123462" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145607\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123463" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145608\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123464" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145609\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123465" +
                $"            }}" +
                $"          ]," +
                $"          [" +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145610\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123466" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145611\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123467" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145612\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123468" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145613\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123469" +
                $"            }}," +
                $"            {{" +
                $"             \"{JsonMessageKeys.SerialNumber}\": \"123L145614\"," +
                $"             \"{JsonMessageKeys.InstalledTimestamp}\": 123470" +
                $"            }}" +
                $"        ]" +
                $"      ]" +
                $"    }}" +
                $"  }}," +
                $"}}";

            // Uses the same compaction and ASCII encoding as the head info reply, so the same
            // no-spaces rule applies to the quoted serial numbers.
            return new JsonResponseMessage(Encoding.ASCII.GetBytes(RemoveWhitespace(message)));
        }

        /// <summary>
        /// Returns the utils version reply. GenerateConnectionMasks and GenerateDaughterBoardType
        /// run first because the object below reads _daughterBoardType and the three connection
        /// mask fields. If they were called afterwards, this reply would carry whatever values
        /// those fields held before.
        /// </summary>
        private IJsonResponseMessage GetVersionResponse()
        {
            GenerateConnectionMasks();
            GenerateDaughterBoardType();
            // build_time comes from DateTime.Now.ToString(), so it changes on every call and its
            // format follows the current culture. has_tcl is a string rather than a JSON boolean,
            // and main_fpga_rtl_version exceeds int range, so it is held as an unsigned number.
            // project_name is the machine type enum name in lower case, so MachineType.Arbel gives
            // "arbel".
            var jObject = new JObject
                {
                    { "board_revision", 6 },
                    { "build_time", DateTime.Now.ToString() },
                    { "branch", "Arbel" },
                    { "boot_revision", "8.4" },
                    { "compiler_version", "10.2.1" },
                    { "firmware_version", "simulated" },
                    { "part_id", "0x47193F47 (LPC4078)" },
                    { "serial_number", "1300B013-AF981CC7-60EB881F-F5001BC3" },
                    { "has_tcl", "true"},
                    { "main_fpga_rtl_version", 0xb6050000},
                    { "daughter_board_type", _daughterBoardType },
                    { "project_name", _machineType.ToString().ToLower() },
                    { "machine_type_fw", GenerateMachineTypeFw() },
                    { "timestamp", "100000"},
                    { "expansion_board_version", "EB01 0009 0001"},
                    { "ph_connection_mask", _phConnectionMask},
                    { "dtb_connection_mask", _dtbConnectionMask},
                    { "tmb_connection_mask", _tmbConnectionMask},
                    { "mini_bootloader_version",  "1715242870" },
                    { "bootloader_version",  "1772559232" }
                };

            // The headboard, tmb and dtb descriptors are separate objects attached through the
            // indexer after construction. Assigning through the indexer replaces an existing key
            // of the same name, whereas Add in the initializer would throw on a duplicate.
            var headboard = new JObject
                {
                    {"version", 2},
                    {"year", 21},
                    {"month", 8},
                    {"day", 40},
                    {"agile_number", 0x9001},
                    {"assembly_version", 1},
                    {"daughter_board_type", 0}
                };
            jObject["headboard"] = headboard;

            var tmb = new JObject
                {
                    {"id", 2},
                    {"version", 3},
                    {"board", 4},
                    {"board_version", 5}
                };
            jObject["tmb"] = tmb;

            var dtb = new JObject
                {
                    {"id", 0xe702},
                    {"version", 5},
                    {"board", 0xf}
                };
            jObject["dtb"] = dtb;
            

            // The version data becomes the response of a utils/version get envelope, the same
            // four-key shape the other JObject builders here use.
            var jObjectOuter = new JObject
            {
                { "resource", "utils" },
                { "action", "version" },
                {"method",  JsonMethod.Get.ToDescription() },
                {"response", jObject}
            };
            var message = JsonConvert.SerializeObject(jObjectOuter);
            var bytes = Encoding.ASCII.GetBytes(message);
            return new JsonResponseMessage(bytes);
        }

        /// <summary>
        /// Builds the pump_order list for the current machine type and records how many pumps it
        /// describes. Every entry has type, index and dst, all written as strings rather than JSON
        /// numbers.
        /// </summary>
        private IJsonResponseMessage GetPumpOrderResponse()
        {
            var response = new JObject();
            var pumpOrderArray = new JArray();

            // The type 0 entries depend on _machineType. An unrecognised type logs an error and
            // adds none, so the list then holds only the four trailing entries.
            switch (_machineType)
            {
                case MachineType.Axiom:
                    {
                        for (var bay = 0; bay < _bayCount; bay++)
                        {
                            // For Axiom, entries are emitted bay by bay, but index counts
                            // channel-major. With 2 bays and 3 channels, bay 0 gives indices 0, 2
                            // and 4 for channels 0 to 2, and bay 1 gives 1, 3 and 5. Each
                            // channel's pumps across bays therefore take consecutive indices. A
                            // zero bay or channel count gives no entries.
                            for (var channel = 0; channel < _channelCount; channel++)
                            {
                                var pumpOrder = new JObject
                                {
                                    {"type", "0"},
                                    {"index", $"{channel*_bayCount + bay}" },
                                    {"dst",  $"{channel}" }
                                };
                                pumpOrderArray.Add(pumpOrder);
                            }
                        }
                        break;
                    }
                case MachineType.Arbel:
                    {
                        // For Arbel, each cartridge maps to its own index and dst, so 4 cartridges
                        // give the pairs 0/0 through 3/3.
                        for(var cartridge = 0; cartridge < _cartridgeCount; cartridge++)
                        {
                            var pumpOrder = new JObject
                                {
                                    {"type", "0"},
                                    {"index", $"{cartridge}" },
                                    {"dst",  $"{cartridge}" }
                                };
                            pumpOrderArray.Add(pumpOrder);
                        }

                        break;
                    }
                case MachineType.Matar:
                    {
                        // For Matar, the ten entries are fixed and ignore the bay, channel and
                        // cartridge counts. Several indices feed more than one dst: index 2, for
                        // example, appears at dst 0, 1, 2 and 3.
                        var pumpOrders = new[]
                            {
                                new JObject { { "type", "0" }, { "index", "0" }, { "dst",  "0" } },
                                new JObject { { "type", "0" }, { "index", "2" }, { "dst",  "0" } },
                                new JObject { { "type", "0" }, { "index", "0" }, { "dst",  "1" } },
                                new JObject { { "type", "0" }, { "index", "2" }, { "dst",  "1" } },
                                new JObject { { "type", "0" }, { "index", "0" }, { "dst",  "2" } },
                                new JObject { { "type", "0" }, { "index", "2" }, { "dst",  "2" } },
                                new JObject { { "type", "0" }, { "index", "2" }, { "dst",  "3" } },
                                new JObject { { "type", "0" }, { "index", "4" }, { "dst",  "3" } },
                                new JObject { { "type", "0" }, { "index", "4" }, { "dst",  "4" } },
                                new JObject { { "type", "0" }, { "index", "4" }, { "dst",  "5" } }
                            };
                            // Array.ForEach adds the fixed entries in array order, which is the
                            // order the reply lists them.
                            Array.ForEach(pumpOrders, pumpOrder => pumpOrderArray.Add(pumpOrder));
                            break;
                    }
                default:
                    Logger.Log(LogLevel.Error, $"Unknown machineType = {_machineType}");
                    break;
            }

            // After the machine-specific entries, every machine type gets one type 1 entry at
            // index 0, then three type 2 entries with indices 0 to 2, all with dst 0.
            var jObject = new JObject{ 
                { 
                    "type", "1" 
                }, 
                { 
                    "index", "0" 
                }, 
                { 
                    "dst",  "0" 
                } 
                };      
            pumpOrderArray.Add(jObject);
            for (var m = 0; m < 3; m++)
            {
                var newJObject = new JObject
                {
                        {"type", "2"},
                        {"index", $"{m}" },
                        {"dst",  "0" }
                };

                pumpOrderArray.Add(newJObject);
            }

            response["pump_order"] = pumpOrderArray;

            // The pump count includes the four trailing entries, so Matar yields 14 and Arbel with
            // 4 cartridges yields 8. CreatePumpsStatusesStorage runs after this count is stored.
            _numberOfPumps = pumpOrderArray.Count;
            CreatePumpsStatusesStorage();

            var jObjectOuter = new JObject
            {
                { "resource", "utils" },
                { "action", "pump_order" },
                {"method",  JsonMethod.Get.ToDescription() },
                {"response", response}
            };
            var message = JsonConvert.SerializeObject(jObjectOuter);
            var bytes = Encoding.ASCII.GetBytes(message);
            return new JsonResponseMessage(bytes);
        }

        /// <summary>
        /// Advances the one-byte packet counter, wrapping explicitly from 255 back to 0: 254
        /// becomes 255, then 0.
        /// </summary>
        private void UpdatePacketNumber()
        {
            _packetNumber = _packetNumber == byte.MaxValue ? (byte) 0 : (byte) (_packetNumber + 1);
        }

        /// <summary>
        /// Drops every character for which Char.IsWhiteSpace is true, including tabs and newlines.
        /// An empty input returns an empty string, and a null input throws on ToCharArray.
        /// </summary>
        private static string RemoveWhitespace(string input)
        {
            return new string(input.ToCharArray()
                .Where(c => !Char.IsWhiteSpace(c))
                .ToArray());
        }

        /// <summary>
        /// Blocks the calling thread until at least milliSeconds have passed, checking the clock
        /// after each 10 ms Task.Delay. Zero or negative values return without waiting, and the
        /// real wait can exceed the request by up to one polling interval plus scheduling delay.
        /// Timing uses DateTime.Now, so a wall-clock change during the wait shortens or lengthens
        /// it.
        /// </summary>
        private void Delay(int milliSeconds)
        {
            var startTime = DateTime.Now;
            var waitTime = TimeSpan.FromMilliseconds(milliSeconds);
            while (DateTime.Now - startTime < waitTime)
            {
                System.Threading.Tasks.Task.Delay(10).Wait();
            }
        }

        /// <summary>
        /// True only when a simulated device monitor is present; the two Fire methods below do
        /// nothing when it is null.
        /// </summary>
        public bool IsSimulatedDeviceMonitor => _deviceMonitor != null;
        public string DevicePath => "simulated";

        public void FireDeviceConnectedEvent()
        {
            _deviceMonitor?.FireDeviceConnectedEvent();
        }

        public void FireDeviceDisconnectedEvent()
        {
            _deviceMonitor?.FireDeviceDisconnectedEvent();
        }

        /// <summary>
        /// Builds the async headboard serdes reply: rwCycles is echoed under request, and
        /// numOfFailures is reported as bit_serdes_rw_failed. Arguments 500 and 2 therefore give
        /// request rw_cycles 500 and response bit_serdes_rw_failed 2. The reply carries the current
        /// _asyncId without changing it, and its error field is set to Success.
        /// </summary>
        private IJsonResponseMessage GetHeadboardBitSerdesResponse(int rwCycles, int numOfFailures)
        {
            // Hardware request:
            //  { "resource":"hdb","action":"headboard_bit_serdes","method":"async","request":{"rw_cycles":10001} } 
            // Hardware response:
            // { "resource":"hdb","action":"headboard_bit_serdes","method":"async","async":true,"request":{"rw_cycles":10001},
            // "response":{"bit_serdes_rw_failed":0},"async_id":0,"error":0 } 

            var jObject = new JObject
            {
                    { JsonMessageKeys.Resource, Json.Hdb },
                    { JsonMessageKeys.Action, Actions.HeadboardBitSerdes },
                    { JsonMessageKeys.Method, JsonMethod.Async.ToDescription() },
                {JsonMessageKeys.Async, true},
                {JsonMessageKeys.Request, new JObject{
                        {JsonMessageKeys.RwCycles, rwCycles}}},
                {JsonMessageKeys.Response, new JObject
                    {
                        {JsonMessageKeys.BitSerdesRwFailed, numOfFailures}
                    }
                },
                {JsonMessageKeys.AsyncId, _asyncId},
                    { JsonMessageKeys.Error, (int)JsonStatus.Success }
            };

            var message = JsonConvert.SerializeObject(jObject);
            var bytes = Encoding.ASCII.GetBytes(message);
            return new JsonResponseMessage(bytes);
        }

        // The compensation tables the simulated board reports for both axes: 281 floats each, the
        // actual positions equal to the expected ones, so no compensation is applied.
        private static readonly string base64PositiveLookupTableExpected = SimulatedLookupTable(1f);
        /// <summary>
        /// Each table string is built by its own call, so the expected and actual strings of one
        /// sign are equal in content but are separate instances.
        /// </summary>
        private static readonly string base64PositiveLookupTableActual = SimulatedLookupTable(1f);
        private static readonly string base64NegativeLookupTableExpected = SimulatedLookupTable(-1f);
        private static readonly string base64NegativeLookupTableActual = SimulatedLookupTable(-1f);
        /// <summary>
        /// The r-prefixed fields alias the unprefixed tables, so both axes report identical data.
        /// Static readonly initializers run in text order, so these must stay below the fields they
        /// copy; moved above them, they would read null.
        /// </summary>
        private static readonly string rBase64PositiveLookupTableExpected = base64PositiveLookupTableExpected;
        private static readonly string rBase64PositiveLookupTableActual = base64PositiveLookupTableActual;
        private static readonly string rBase64NegativeLookupTableExpected = base64NegativeLookupTableExpected;
        private static readonly string rBase64NegativeLookupTableActual = base64NegativeLookupTableActual;

        /// <summary>
        /// Packs the 281 values sign*i, for i from 0 to 280, as 4-byte floats in the platform's
        /// byte order. That gives 1124 bytes and a 1500-character Base64 string. With sign -1 the
        /// values run 0, -1 and so on to -280. The first is negative zero, whose set sign bit makes
        /// its bytes differ from the positive table's first entry.
        /// </summary>
        private static string SimulatedLookupTable(float sign) =>
            Convert.ToBase64String(Enumerable.Range(0, 281).SelectMany(i => BitConverter.GetBytes(sign * i)).ToArray());

        /// <summary>
        /// Builds the R-axis lookup table reply: an async envelope with action
        /// Actions.GetLookupTable, whose response holds a complete post message with action
        /// Actions.SetLookupTable for printhead_r, with Base64 set and the four r tables. The
        /// envelope carries the current _asyncId and a success error code.
        /// </summary>
        private IJsonResponseMessage GetRAxisCompTable()
        {
            var request = new JObject
            {
                { JsonMessageKeys.Resource,  "axis"},
                { JsonMessageKeys.Action, Actions.SetLookupTable },
                { JsonMessageKeys.Method, JsonMethod.Post.ToDescription() },
                { JsonMessageKeys.Async, true },
                { JsonMessageKeys.Request, new JObject {
                    { JsonMessageKeys.Axis,  "printhead_r" },
                    { JsonMessageKeys.Base64, true },

                    {JsonMessageKeys.PositiveLookupTableExpected, rBase64PositiveLookupTableExpected},
                    {JsonMessageKeys.PositiveLookupTableActual, rBase64PositiveLookupTableActual },
                    {JsonMessageKeys.NegativeLookupTableExpected, rBase64NegativeLookupTableExpected },
                    {JsonMessageKeys.NegativeLookupTableActual, rBase64NegativeLookupTableActual }
                } }
            };

            // Because the whole request object is nested as the response, a reader finds the axis
            // name and tables under response.request, one level below the inner message's resource
            // and action.
            var response = new JObject
            {
                { JsonMessageKeys.Resource,  "axis" },
                { JsonMessageKeys.Action, Actions.GetLookupTable },
                { JsonMessageKeys.Method, JsonMethod.Async.ToDescription() },
                {JsonMessageKeys.Async, true },
                {JsonMessageKeys.Response, request },
                {JsonMessageKeys.AsyncId, _asyncId },
                { JsonMessageKeys.Error, (int)JsonStatus.Success }
            };

            // Each call serializes four 1500-character tables plus the envelope. The tables
            // themselves are computed once at type initialization, so only serialization and
            // encoding repeat per call.
            var message = JsonConvert.SerializeObject(response);
            var bytes = Encoding.ASCII.GetBytes(message);
            return new JsonResponseMessage(bytes);
        }

        /// <summary>
        /// Has the same shape as the R-axis reply but uses platter_z and the unprefixed tables.
        /// Since the r fields alias these, the two replies differ only in the axis name, apart from
        /// whatever _asyncId holds at call time.
        /// </summary>
        private IJsonResponseMessage GetZAxisCompTable()
        {
            var request = new JObject
            {
                { JsonMessageKeys.Resource,  "axis"},
                { JsonMessageKeys.Action, Actions.SetLookupTable },
                { JsonMessageKeys.Method, JsonMethod.Post.ToDescription() },
                { JsonMessageKeys.Async, true },
                { JsonMessageKeys.Request, new JObject {
                    { JsonMessageKeys.Axis,  "platter_z" },
                    { JsonMessageKeys.Base64, true },

                    {JsonMessageKeys.PositiveLookupTableExpected, base64PositiveLookupTableExpected},
                    {JsonMessageKeys.PositiveLookupTableActual, base64PositiveLookupTableActual },
                    {JsonMessageKeys.NegativeLookupTableExpected, base64NegativeLookupTableExpected },
                    {JsonMessageKeys.NegativeLookupTableActual, base64NegativeLookupTableActual }
                } }
            };

            var response = new JObject
            {
                { JsonMessageKeys.Resource,  "axis" },
                { JsonMessageKeys.Action, Actions.GetLookupTable },
                { JsonMessageKeys.Method, JsonMethod.Async.ToDescription() },
                {JsonMessageKeys.Async, true },
                {JsonMessageKeys.Response, request },
                {JsonMessageKeys.AsyncId, _asyncId },
                { JsonMessageKeys.Error, (int)JsonStatus.Success }
            };

            var message = JsonConvert.SerializeObject(response);
            var bytes = Encoding.ASCII.GetBytes(message);
            return new JsonResponseMessage(bytes);
        }
    }
}
