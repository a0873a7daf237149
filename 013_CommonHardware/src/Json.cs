/*
 * Gathers the fixed string tokens of the hardware layer under C# names, so code can use a named
 * constant in place of a literal. Nothing here runs: every member is a public const string, so the
 * compiler copies each value into the code that references it, and another assembly sees a changed
 * value only after it is rebuilt. The values run from bare lowercase words such as "resource" and
 * "error", through snake_case field and command names, to dotted names whose first segment is one
 * of mds, mech, print, env, system, maint, hdb, out, devices, fpga or config. Several values are
 * declared under two constant names, so those pairs always compare equal and have to be edited
 * together.
 */
namespace Common.Hardware
{
    /// <summary>
    /// A static class cannot be instantiated or inherited, so members are reached only as
    /// Json.Name. Because each member is const, it can serve as a switch case label or an attribute
    /// argument, where a static readonly field would not compile. String == in C# is ordinal and
    /// case-sensitive, so a token compared with these values must match character for character,
    /// underscores and dots included.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Both extensions keep the leading dot, the form Path.GetExtension returns, so that
        /// method's result can be compared directly. Comparison with == is case-sensitive, so
        /// ".BMP" equals neither constant unless the comparison ignores case.
        /// </summary>
        public const string PrintFileExtensionBmp = ".bmp";
        public const string PrintFileExtensionBin = ".bin";
        /// <summary>
        /// Resource, Action, Method, Request, Response and Error are bare words. The same word
        /// inside a longer value is a different token: "error" is a prefix of "error_handler", so a
        /// StartsWith test on Error matches both, while equality matches only this one.
        /// </summary>
        public const string Resource = "resource";
        public const string Action = "action";
        public const string Method = "method";
        public const string Request = "request";
        /// <summary>
        /// Async and AsyncId differ only by the "_id" suffix, so StartsWith(Async) is true for
        /// both. ThetaAbsAsync further down is not built from either; its value is
        /// "resource_move_theta_abs", with no "async" in it.
        /// </summary>
        public const string Async = "async";
        public const string AsyncId = "async_id";
        public const string Error = "error";
        public const string Response = "response";
        /// <summary>
        /// The version and build fields are flat snake_case names. Compiler holds
        /// "compiler_version" and FpgaRtlVersion holds "main_fpga_rtl_version", so the constant
        /// name is not a reliable guide to the value; comparisons see only the value.
        /// </summary>
        public const string FirmwareVersion = "firmware_version";
        public const string ProjectName = "project_name";
        public const string BuildTime = "build_time";
        public const string Branch = "branch";
        public const string Compiler = "compiler_version";
        public const string PartId = "part_id";
        public const string BootRevision = "boot_revision";
        public const string MiniBootLoaderVersion = "mini_bootloader_version";
        public const string BootLoaderVersion = "bootloader_version";
        /// <summary>
        /// SerialNumber is "serial_number" and has no shared prefix with HeadSerialNumberRead
        /// ("head_info_get_serial_number") or MainBoardSerialNumber ("main_board_serial_number").
        /// Each of the three is matched on its own.
        /// </summary>
        public const string SerialNumber = "serial_number";
        public const string Number = "number";
        public const string HasTcl = "has_tcl";
        public const string FpgaRtlVersion = "main_fpga_rtl_version";
        public const string RunningBootloader = "running_bootloader";
        public const string ExpansionBoardVersion = "expansion_board_version";
        public const string MachineTypeFw = "machine_type_fw";
        /// <summary>
        /// The three mask values share the "_connection_mask" suffix and differ only in their first
        /// segment: "ph", "dtb" or "tmb". "dtb" is the whole value of DaughterBoard and "tmb" the
        /// whole value of Tmb. Appending the suffix to one of them yields the matching mask name:
        /// "dtb" + "_connection_mask" equals DtbConnectionMask exactly.
        /// </summary>
        public const string PhConnectionMask = "ph_connection_mask";
        public const string DtbConnectionMask = "dtb_connection_mask";
        public const string TmbConnectionMask = "tmb_connection_mask";
        public const string Headboard = "headboard";
        public const string Year = "year";
        public const string Day = "day";
        public const string Month = "month";
        public const string AgileNumber = "agile_number";
        public const string AssemblyVersion = "assembly_version";
        public const string DaughterBoardType = "daughter_board_type";
        public const string Tmb = "tmb";
        /// <summary>
        /// The name says DaughterBoard, but the value is the short form "dtb". DaughterBoardType,
        /// by contrast, spells out "daughter_board_type", so the two do not share a prefix.
        /// </summary>
        public const string DaughterBoard = "dtb";
        public const string Board = "board";
        public const string BoardRevision = "board_revision";
        public const string BoardVersion = "board_version";
        /// <summary>
        /// PlatterSpeed and RollerSpeed end in "_rps". The bare Rps constant further down is "rps"
        /// alone, and SpeedUrps is "speed_urps", so these speed spellings are distinct strings and
        /// not interchangeable.
        /// </summary>
        public const string PlatterSpeed = "platter_speed_rps";
        public const string RollerSpeed = "roller_speed_rps";
        public const string EncoderDivide = "encoder_divide";
        public const string StartHeightOffsetMicrons = "start_height_offset_microns";
        public const string FirstLayerPlatterPosition = "first_layer_platter_position";
        /// <summary>
        /// The model-cooling value shortens to "mc_fan_min_duty_factor" and the build-chamber value
        /// to "build_fan_min_duty_factor". Any comparison sees these values, not the longer
        /// constant names.
        /// </summary>
        public const string ModelCoolingFanMinDutyFactor = "mc_fan_min_duty_factor";
        public const string BuildChamberFanMinDutyFactor = "build_fan_min_duty_factor";
        public const string FiresPerRev = "fires_per_rev";
        public const string DropVolumePicoLiters = "drop_volume_pico_liters";
        /// <summary>
        /// TravelId is "travel_id" and Id is the bare "id". An exact comparison keeps the two
        /// apart, while EndsWith(Id) is true for both and for every other value ending in "id".
        /// </summary>
        public const string TravelId = "travel_id";
        public const string PlatterAbsolutePosition = "platter_absolute_position";
        public const string Id = "id";
        public const string IsRepetitiveTravels = "repetitive_travels";
        /// <summary>
        /// PhPosition, UvPosition and UvIntensity hold the same strings as PhPositionMicrons,
        /// UvPositionMicrons and UvIntensityPercent further down. Each pair compares equal, so
        /// either name works, but editing one value without its twin makes the pair stop matching.
        /// </summary>
        public const string PhPosition = "ph_position_microns";
        public const string UvPosition = "uv_position_microns";
        public const string UvIntensity = "uv_intensity_percent";
        public const string Travels = "travels";
        public const string MotionPlanEnd = "motion_plan_end";
        public const string Status = "status";
        /// <summary>
        /// There are three distinct on-time or print-time spellings. OnTimeRunningSystem is
        /// "system_on_time", SystemOnTime at the end of the class is the dotted
        /// "system.on_time_seconds", and SystemPrintTime is "printing_time". None of them equals
        /// another.
        /// </summary>
        public const string OnTimeRunningSystem = "system_on_time";
        public const string SystemPrintTime = "printing_time";
        public const string PumpOrder = "pump_order";
        public const string Type = "type";
        public const string Index = "index";
        public const string Dst = "dst";
        public const string HeadboardBitSerdes = "headboard_bit_serdes";
        public const string Message = "message";
        /// <summary>
        /// TimeStamp is "time_stamp", with an underscore. ErrorTimeStamp and Timestamp are both
        /// "timestamp". The capitalisation of the constant names does not mirror the values, so
        /// choose by value.
        /// </summary>
        public const string TimeStamp = "time_stamp";
        public const string HasDetails = "has_details";
        public const string File = "file";
        public const string Function = "function";
        public const string Line = "line";
        public const string Level = "level";
        /// <summary>
        /// Each file-name key is its extension without the dot plus "_file_name". For example,
        /// ".bmp".TrimStart('.') + "_file_name" equals PrintFileNameBmp, and the same holds for the
        /// .bin pair.
        /// </summary>
        public const string PrintFileNameBmp = "bmp_file_name";
        public const string PrintFileNameBin = "bin_file_name";
        public const string Printer = "printer";
        public const string State = "state";
        public const string HeaterState = "heater_state";
        public const string Log = "log";
        /// <summary>
        /// System is "system", which is also the first segment of dotted names such as
        /// "system.printed_travels". Splitting a dotted name on '.' and comparing its first part
        /// finds a constant for system, mds, mech, print, maint and hdb. The prefixes env, out,
        /// devices, fpga and config have no single-word constant in this class.
        /// </summary>
        public const string System = "system";
        public const string Init = "init";
        public const string Utils = "utils";
        public const string Version = "version";
        public const string Reset = "reset";
        public const string Sleep = "sleep";
        public const string TimeMs = "time_ms";
        public const string StopUsbMemoryLoggers = "stop_usb_memory_loggers";
        public const string Buzzer = "buzzer";
        public const string Print = "print";
        public const string Prepare = "prepare";
        public const string Start = "start";
        public const string End = "end";
        public const string Cancel = "cancel";
        /// <summary>
        /// TravelDone is a prefix of TravelDoneSync, so only equality tells them apart.
        /// MainBoadTravelQueueEmpty holds "travel_queue_reset"; its value contains no "empty".
        /// </summary>
        public const string TravelDone = "travel_done";
        public const string TravelDoneSync = "travel_done_sync";
        public const string MainBoadTravelQueueEmpty = "travel_queue_reset";
        /// <summary>
        /// "current_num_swaths" ends with "num_swaths", so EndsWith(NumSwaths) matches both
        /// constants, while equality matches only one.
        /// </summary>
        public const string CurrentNumSwaths = "current_num_swaths";
        public const string NumSwaths = "num_swaths";
        public const string ExtendTravelTimeout = "extend_travel_timeout";
        /// <summary>
        /// Maintenance ("maintenance"), Maint ("maint") and InJobMaintenance ("in_job_maintenance")
        /// are three separate tokens. EnteringScheduledIJM spells the phrase out in full,
        /// "entering_scheduled_in_job_maintenance", so it shares no short form with the others.
        /// </summary>
        public const string Maintenance = "maintenance";
        public const string InJobMaintenance = "in_job_maintenance";
        public const string ServiceStationOpen = "service_station_open";
        public const string WasteContainerPresent = "waste_conatiner_present";
        public const string WasteContainerLevel = "waste_conatiner_level";
        public const string WasteContainerReferenceLower = "waste_reference_lower";
        public const string WasteContainerReferenceUpper = "waste_reference_upper";
        /// <summary>
        /// Side and top LED duty appear in two spellings. WasteLedDutyCycleSide and
        /// WasteLedDutyCycleTop are "waste_led_duty_cycle_side" and "waste_led_duty_cycle_top",
        /// while the WasteLedDuty group below uses "side_duty" and "top_duty". Code reading one
        /// form will not see the other.
        /// </summary>
        public const string WasteLedDutyCycleSide = "waste_led_duty_cycle_side";
        public const string WasteLedDutyCycleTop = "waste_led_duty_cycle_top";
        /// <summary>
        /// These WetWaste constants have values beginning with "waste_", not "wet_waste", so a
        /// prefix test on "wet_waste" misses them. It does catch WetWastePumpMode and WetWastePump.
        /// </summary>
        public const string WetWasteContainerFull = "waste_container_full";
        public const string WetWasteContainerSync = "waste_container_sync";
        public const string WetWasteDoorOpen = "waste_door_open";
        public const string WetWasteLoadcell = "waste_loadcell";
        public const string PumpSpeeds = "pump_speeds";
        /// <summary>
        /// "waste_last_cmd" is a prefix of ServiceStationPumpStatus's "waste_last_cmd_srv", so only
        /// an exact comparison separates the roller and service-station values.
        /// </summary>
        public const string RollerPumpStatus = "waste_last_cmd";
        public const string ServiceStationPumpStatus = "waste_last_cmd_srv";
        public const string EnteringScheduledIJM = "entering_scheduled_in_job_maintenance";
        public const string Maint = "maint";
        public const string Purge = "purge";
        public const string BuildMs = "build_ms";
        public const string DwellMs = "dwell_ms";
        /// <summary>
        /// FireAll holds "idle_spit". The neighbouring keys carry their units in the value:
        /// BuildMs, DwellMs and DurationMs are milliseconds, and FrequencyHz is hertz. In those
        /// units, a 2-second dwell is 2000 and a 1 kHz rate is 1000.
        /// </summary>
        public const string FireAll = "idle_spit";
        public const string HeadMask = "head_mask";
        public const string FrequencyHz = "frequency_hz";
        public const string NumFires = "num_fires";
        public const string DurationMs = "duration_ms";
        public const string RetractMaterial = "retract_material";
        public const string NumSteps = "num_steps";
        /// <summary>
        /// The set-point command value is shortened to "set_heater_setpt". The three temperature
        /// keys end in "millideg_c", so in that unit 45 °C is 45000 and 72.5 °C is 72500.
        /// </summary>
        public const string SetHeaterSetpoint = "set_heater_setpt";
        public const string BlockMilliDegC = "block_millideg_c";
        public const string PrintheadTempsMilliDegC = "printhead_temps_millideg_c";
        public const string PreheatMilliDegC = "preheat_millideg_c";
        public const string WasteLedDuty = "waste_led_duty";
        public const string SideDuty = "side_duty";
        public const string TopDuty = "top_duty";
        /// <summary>
        /// Parameter, Post, Set, Get, Name, Save and Categories are bare words. They differ from
        /// GetState, SetState, GetAll and the other compound values below, which are complete
        /// tokens of their own.
        /// </summary>
        public const string Parameter = "parameter";
        public const string Post = "post";
        public const string Set = "set";
        public const string Get = "get";
        public const string Name = "name";
        public const string Save = "save";
        public const string Categories = "categories";
        /// <summary>
        /// These four dotted values are the same strings as PvEnable, LsEnableMask, PrintedTravels
        /// and PreprintPlatterPosition further down. Each pair compares equal, so an edit has to go
        /// to both.
        /// </summary>
        public const string MdsPvEnable = "mds.pv.enable";
        public const string MdsLsEnableMask = "mds.ls.enable_mask";
        public const string SystemPrintedTravels = "system.printed_travels";
        public const string MechPreprintPlatterPosition = "mech.preprint_platter_position_microns";
        /// <summary>
        /// MoveToSs is "move_to_ss" but MovePrintheadToSs is the shorter "move_ss". Wipe ("wipe")
        /// is a prefix of WipeIn ("wipe_in"), so StartsWith cannot tell those two apart.
        /// </summary>
        public const string MoveToSs = "move_to_ss";
        public const string MovePrintheadToSs = "move_ss";
        public const string Wipe = "wipe";
        public const string WipeIn = "wipe_in";
        public const string MoveToWipeIn = "move_to_wipe_in";
        public const string ThetaAbsAsync = "resource_move_theta_abs";
        /// <summary>
        /// The values here do not repeat the "wet_waste" wording of the names. WetWastePumpTimeout
        /// is "pump_timeout" and WetWasteEnableDutyCycle is "is_pwm". ServiceStationLed ("svs_led")
        /// and SsLed ("ss_led") are different strings.
        /// </summary>
        public const string WetWastePumpMode = "wet_waste_pump_mode";
        public const string PumpId = "pump_id";
        public const string WetWastePumpTimeout = "pump_timeout";
        public const string WetWasteEnableDutyCycle = "is_pwm";
        public const string ServiceStationLed = "svs_led";
        public const string Mech = "mech";
        public const string PlatterMoveZ = "platter_move_z";
        public const string UvScanning = "uv_scanning";
        public const string BoundingRMin = "bounding_r_min";
        public const string BoundingRMax = "bounding_r_max";
        /// <summary>
        /// UvIntensityScanning is "uv_intensity", a prefix of UvIntensity's "uv_intensity_percent",
        /// so only equality separates them.
        /// </summary>
        public const string UvIntensityScanning = "uv_intensity";
        public const string UvLedLength = "uv_led_length";
        public const string UvScanningNumRevs = "uv_scanning_num_revs";
        public const string UvScanningPlatterDecrement = "uv_scanning_platter_decrement";
        public const string Cartridge = "cartridge";
        /// <summary>
        /// ReadRegister and WriteRegister put the verb first ("read_reg", "write_reg"). RegRead and
        /// RegWrite under Hdb put it last ("reg_read", "reg_write"), so swapping the constants
        /// changes the token.
        /// </summary>
        public const string ReadRegister = "read_reg";
        public const string WriteRegister = "write_reg";
        public const string Dev = "dev";
        public const string SetActive = "set_active";
        /// <summary>
        /// GmWriteBlock's "gm_write_block" is a prefix of both GmWriteBlockPoll and
        /// GmWriteBlockVerify. A StartsWith test therefore matches all three, and only equality
        /// selects one.
        /// </summary>
        public const string GmReadBlock = "gm_read_block";
        public const string GmWriteBlock = "gm_write_block";
        public const string GmWriteBlockPoll = "gm_write_block_poll";
        public const string GmCmdReadBlock = "gm_cmd_read_block";
        public const string GmWriteBlockVerify = "gm_write_block_verify";
        public const string CartridgeId = "cartridge_id";
        public const string NumBytes = "num_bytes";
        /// <summary>
        /// The Gm prefix is only in the names. GmCommand is plain "cmd" and GmData is plain "data",
        /// with no "gm_".
        /// </summary>
        public const string GmCommand = "cmd";
        public const string GmData = "data";
        public const string FilterMask = "filter_mask";
        public const string ValueMask = "value_mask";
        /// <summary>
        /// "verify" is a prefix of Verified's "verified", and Tcl's "tcl" is the tail of HasTcl's
        /// "has_tcl". Substring tests will match across these pairs.
        /// </summary>
        public const string Verify = "verify";
        public const string Verified = "verified";
        public const string Tcl = "tcl";
        public const string Abort = "abort";
        public const string Channel = "channel";
        public const string Printheads = "printheads";
        public const string Heater = "heater";
        public const string Material = "material";
        public const string Safety = "safety";
        public const string LockPowered = "lock_powered";
        public const string LockActive = "lock_active";
        public const string Doors = "doors";
        public const string PowerButtonPressed = "power_button_pressed";
        public const string BofaIsInstalled = "bofa_is_installed";
        public const string BofaEnable = "bofa_enable";
        public const string RollerBathIsInPlace = "roller_bath_is_in_place";
        public const string CabinetFloodOk = "cabinet_flood_ok";
        public const string ScaleWeight = "scale_weight";
        public const string ScaleSimulatedHardware = "scale_simulated_hardware";
        /// <summary>
        /// BlockHeaters is one word, "blockheaters". PressVac's "pressvac" begins PressvacEnable,
        /// PressvacSetValve and PressvacSpinPump ("pressvac_spin"), so a prefix test on PressVac
        /// matches all four.
        /// </summary>
        public const string BlockHeaters = "blockheaters";
        public const string Preheater = "preheater";
        public const string PressVac = "pressvac";
        public const string Environment = "environment";
        public const string Fan = "fan";
        public const string SetDuty = "set_duty";
        public const string RwCycles = "rw_cycles";
        public const string BitSerdesRwFailed = "bit_serdes_rw_failed";
        /// <summary>
        /// The heater status fields abbreviate "temperature" to "temp": CurrentTemperature is
        /// "current_temp", SetTemperature is "set_temp" and AtTemperature is "at_temp".
        /// </summary>
        public const string CurrentTemperature = "current_temp";
        public const string SetTemperature = "set_temp";
        public const string Pwm = "pwm";
        public const string AtTemperature = "at_temp";
        public const string SetLeds = "set_leds";
        public const string Strip = "strip";
        public const string Red = "red";
        public const string Green = "green";
        public const string Blue = "blue";
        public const string Cartridges = "cartridges";
        public const string CartridgesStatus = "cartridges_status";
        public const string Bay = "bay";
        public const string Updating = "updating";
        /// <summary>
        /// LoadCellAtoD is "weight_a2d". The "a2d" spelling also ends several dotted mech and mds
        /// names below.
        /// </summary>
        public const string LoadCellAtoD = "weight_a2d";
        public const string InPlace = "in_place";
        public const string UpdateCounter = "update_counter";
        /// <summary>
        /// The weight keys end in "_mg". In milligrams, a 1.5 kg cartridge is 1500000 and 250 g is
        /// 250000.
        /// </summary>
        public const string WeightMg = "weight_mg";
        public const string ExtraWeightMg = "extra_weight_mg";
        public const string LeftoverWeightMg = "leftover_weight_mg";
        public const string SelfWeightMg = "self_weight_mg";
        public const string MaterialId = "material_id";
        public const string InitialWeightMg = "initial_weight_mg";
        public const string ExpirationDate = "expiration_date";
        public const string BatchNumber = "batch_number";
        public const string MainUv = "main_uv";
        public const string Enabled = "enabled";
        public const string IntensityPercent = "intensity_percent";
        public const string Ready = "ready";
        /// <summary>
        /// WorkTime and Dose add a "uv_" prefix that the other MainUv keys (Enabled,
        /// IntensityPercent, Ready) do not have.
        /// </summary>
        public const string WorkTime = "uv_work_time";
        public const string Dose = "uv_dose";
        public const string SsLed = "ss_led";
        public const string Full = "full";
        public const string ThermistorCounts = "thermistor_counts";
        public const string ThresholdCounts = "threshold_counts";
        public const string CurrentLevel = "current_level";
        /// <summary>
        /// The vacuum and pressure readings carry their units in the value. Thousandths of an inch
        /// of water for vacuum and millipsi for pressure, so 2.5 psi is 2500 and 1.2 inH2O is 1200.
        /// </summary>
        public const string VacuumLevelThouInH2O = "current_vacuum_thou_inh20";
        public const string PressureLevelMilliPsi = "current_pressure_millipsi";
        public const string SetLevel = "set_level";
        public const string ValveStatus = "valve_status";
        public const string PumpSpeedRps = "pump_speed_rps";
        public const string PumpTurnOnCounter = "pump_turn_on_counter";
        public const string BlockFloodSensorReading = "block_flood_reading";
        public const string RgbLedStatus = "rgb_led_strips";
        /// <summary>
        /// StartUpgrade, EndUpgrade and WritePacket all begin with "fpga_". UpdateFirmware and
        /// FirmwareUpdateStatus do not, so a prefix test on "fpga_" picks out only the first three.
        /// </summary>
        public const string UpdateFirmware = "update_firmware";
        public const string FirmwareUpdateStatus = "firmware_update_status";
        public const string Result = "result";
        public const string StartUpgrade = "fpga_start_upgrade";
        public const string EndUpgrade = "fpga_end_upgrade";
        public const string WritePacket = "fpga_write_upgrade_packet";
        public const string Packet = "packet";
        public const string Axes = "axes";
        public const string Axis = "axis";
        public const string Move = "move";
        public const string Position = "position";
        public const string Units = "units";
        public const string Moving = "moving";
        public const string HomeActive = "home_active";
        public const string Rotations = "rotations";
        public const string Speed = "speed";
        public const string SpeedUrps = "speed_urps";
        public const string DelayMs = "delay_ms";
        /// <summary>
        /// Axis names combine a part with a coordinate: "platter_z", "platter_theta", "printhead_r"
        /// and "uv_r". Roller and ServiceStation are the part name alone.
        /// </summary>
        public const string PlatterZ = "platter_z";
        public const string PlatterTheta = "platter_theta";
        public const string PrintheadR = "printhead_r";
        public const string UvR = "uv_r";
        public const string Roller = "roller";
        public const string ServiceStation = "service_station";
        /// <summary>
        /// StopSpin, AbortSpin and AbortMove are separate values. Spin ("spin") appears as a suffix
        /// of the first two, so EndsWith(Spin) matches all three spin values.
        /// </summary>
        public const string Spin = "spin";
        public const string StopSpin = "stop_spin";
        public const string AbortSpin = "abort_spin";
        public const string AbortMove = "abort_move";
        public const string EmergencyStop = "emergency_stop";
        public const string Rps = "rps";
        public const string Base64 = "base64";
        /// <summary>
        /// The three encoder values share the "encoder_event_" prefix and differ only in the last
        /// segment: "buffer_id", "indication" and "buffer". "encoder_event_buffer" is a prefix of
        /// "encoder_event_buffer_id".
        /// </summary>
        public const string EncoderEventBufferId = "encoder_event_buffer_id";
        public const string EncoderEventIndication = "encoder_event_indication";
        public const string EncoderEventBuffer = "encoder_event_buffer";
        public const string Stepper = "stepper";
        public const string Wait = "wait";
        public const string Timeout = "timeout";
        /// <summary>
        /// TheseDrops is the only value in this class with an uppercase letter. An ordinal
        /// comparison rejects "thesedrops" and "these_drops".
        /// </summary>
        public const string TheseDrops = "theseDrops";
        public const string ErrorHandler = "error_handler";
        public const string GetAll = "get_all";
        public const string GetActive = "get_active";
        public const string Errors = "errors";
        public const string Code = "code";
        public const string Desc = "desc";
        public const string TimesThrown = "times_thrown";
        public const string ExtraInfo = "extra_info";
        /// <summary>
        /// ErrorTimeStamp is "timestamp", the same string as Timestamp in the head-info group. The
        /// two compare equal, and changing one without the other separates them.
        /// </summary>
        public const string ErrorTimeStamp = "timestamp";
        public const string Cleared = "cleared";
        public const string ResetError = "reset_error";
        public const string SetError = "set_error";
        public const string ResetActiveErrors = "reset_active";
        public const string SimulatedError = "simulated_error";
        public const string Warning = "warning";
        public const string PhPositionMicrons = "ph_position_microns";
        public const string UvPositionMicrons = "uv_position_microns";
        public const string UvIntensityPercent = "uv_intensity_percent";
        public const string ZAxisMoveMicrons = "z_axis_move_microns";
        /// <summary>
        /// AirBlast's "air_blast" is a prefix of AirBlastFinalize. The parameters that follow use
        /// millisecond and millipsi units, so 1.5 s is 1500 and 3 psi is 3000.
        /// </summary>
        public const string AirBlast = "air_blast";
        public const string PressureMilliPsi = "pressure_millipsi";
        public const string BuildSpeed = "build_speed";
        public const string BuildTimeoutMs = "build_timeout_ms";
        public const string PurgeMs = "purge_ms";
        public const string PurgeSpeed = "purge_speed";
        public const string RecoverSpeed = "recover_speed";
        public const string AtmosValveMs = "atmos_valve_ms";
        public const string RecoverMilliPsi = "recover_millipsi";
        public const string FinalSwitchMs = "final_switch_ms";
        public const string AirBlastFinalize = "air_blast_finalize";
        public const string Hdb = "hdb";
        public const string RegRead = "reg_read";
        public const string RegWrite = "reg_write";
        public const string ClearSpiInterrupts = "clear_spi_interrupts";
        public const string Addr = "addr";
        public const string Value = "value";
        /// <summary>
        /// MilliVolts ends in "millivolts", so 24 V is 24000 in that unit.
        /// </summary>
        public const string SetVpp = "set_vpp";
        public const string Head = "head";
        public const string MilliVolts = "millivolts";
        public const string SetWaveform = "set_waveform";
        public const string NumPulses = "num_pulses";
        /// <summary>
        /// The seven waveform timing keys end in "_10ns", so their unit is ten nanoseconds: 1.5 µs
        /// is 150 and 250 ns is 25. Three contain "_1_10ns", and the remaining four have their own
        /// shapes, such as "mn_2_lin_10ns" and "states_delay_10ns".
        /// </summary>
        public const string Fall1TenNs = "fall_1_10ns";
        public const string Dwell1TenNs = "dwell_1_10ns";
        public const string Delay1TenNs = "delay_1_10ns";
        public const string Width2TenNs = "width_2_10ns";
        public const string Mn2TenNs = "mn_2_lin_10ns";
        public const string Hin2TenNs = "hin_2_mn_10ns";
        public const string StatesDelayTenNs = "states_delay_10ns";
        /// <summary>
        /// Every head-info command starts with HeadInfo's "head_info", so StartsWith(HeadInfo)
        /// matches them all. HeadboardInfoRead is "headboard_info_read" and differs at the fifth
        /// character, so it is not caught.
        /// </summary>
        public const string HeadInfoRead = "head_info_read";
        public const string HeadSerialNumberRead = "head_info_get_serial_number";
        public const string HeadInfoSetInstallDate = "head_info_set_install_date";
        public const string HeadInfoSetReplacedDate = "head_info_set_replaced_date";
        public const string HeadInfoUpdateMaterial = "head_info_update_material";
        public const string HeadInfoUpdateVppCal = "head_info_updte_vpp_cal";
        public const string HeadboardInfoRead = "headboard_info_read";
        public const string HeadInfo = "head_info";
        public const string Programmed = "programmed";
        public const string InstalledTimestamp = "installed_timestamp";
        public const string ReplacedTimestamp = "replaced_timestamp";
        public const string Location = "location";
        public const string OnSeconds1 = "on_seconds1";
        public const string OnSeconds2 = "on_seconds2";
        public const string OddHead = "odd_head";
        public const string EvenHead = "even_head";
        public const string MicrolitersPrinted = "microliters_printed";
        public const string MaterialLog = "material_log";
        public const string Timestamp = "timestamp";
        public const string SinglePulseVppLog = "single_pulse_vpp_log";
        public const string DoublePulseVppLog = "double_pulse_vpp_log";
        /// <summary>
        /// Headboard ("headboard") is a prefix of HeadboardInfo, HeadboardInfoRead and
        /// HeadboardBitSerdes. HeadboardInfo ("headboard_info") is a prefix of HeadboardInfoRead
        /// only.
        /// </summary>
        public const string HeadboardInfo = "headboard_info";
        public const string MainBoardSerialNumber = "main_board_serial_number";
        public const string SecondsPrinting = "seconds_printing";
        public const string FatalErrorCode = "fatal_error_code";
        public const string HeadInstallLog = "head_install_log";
        public const string SinglePulse = "single_pulse";
        public const string HeadInfoSetLocation = "head_info_set_location";
        public const string DoorControl = "door_control";
        public const string Lock = "lock";
        public const string SetMainUvIntensity = "set_main_uv_intensity";
        public const string Intensity = "intensity";
        public const string Mds = "mds";
        public const string HeaterSetState = "heater_set_state";
        public const string LevelSenseSetState = "level_sense_set_state";
        public const string DisableCurrent = "disable_current";
        public const string Shutdown = "shutdown";
        /// <summary>
        /// CalibrateBlockFlood puts the verb last ("block_flood_detector_calibrate").
        /// CalibrateVacuum and CalibratePressure start with "calibrate", so a StartsWith test on
        /// "calibrate" misses the block-flood command.
        /// </summary>
        public const string CalibrateBlockFlood = "block_flood_detector_calibrate";
        public const string CalibrateVacuum = "calibrate_vacuum_and_pressure_sensors";
        public const string CalibratePressure = "calibrate_pressure_sensor";
        public const string PressvacEnable = "pressvac_enable";
        public const string Enable = "enable";
        /// <summary>
        /// MovePump's "move_pump" is the tail of LevelSenseMovePump's "level_sense_move_pump".
        /// Enable ("enable") and Enabled ("enabled") differ by one letter, with the first a prefix
        /// of the second.
        /// </summary>
        public const string LevelSenseMovePump = "level_sense_move_pump";
        public const string MovePump = "move_pump";
        public const string Steps = "steps";
        public const string GetState = "get_state";
        public const string SetState = "set_state";
        /// <summary>
        /// SetFanDuty is "set_fan_duty", SetDuty above is "set_duty" and DutyCycle is just "duty".
        /// These are three distinct tokens.
        /// </summary>
        public const string SetFanDuty = "set_fan_duty";
        public const string Fans = "fans";
        public const string Zone = "zone";
        public const string DutyCycle = "duty";
        public const string InUse = "in_use";
        public const string Rpm = "rpm";
        public const string PressvacSetValve = "pressvac_set_valve";
        public const string Valve = "valve";
        public const string On = "on";
        public const string PressvacSpinPump = "pressvac_spin";
        public const string MdsPumpEnable = "pump_enable";
        public const string CalibrateSeparators = "calibrate_seperators";
        public const string CalibrateNeedles = "calibrate_needles";
        public const string Restart = "restart";
        public const string HeaterEnable = "heater_enable";
        /// <summary>
        /// The four lookup-table keys form a two-by-two set: "positive" or "negative" combined with
        /// "expected" or "actual", each followed by "_lookup_table_".
        /// </summary>
        public const string GetLookupTable = "get_lookup_table";
        public const string SetLookupTable = "set_lookup_table";
        public const string PositiveLookupTableExpected = "positive_lookup_table_expected";
        public const string PositiveLookupTableActual = "positive_lookup_table_actual";
        public const string NegativeLookupTableExpected = "negative_lookup_table_expected";
        public const string NegativeLookupTableActual = "negative_lookup_table_actual";
        public const string WetWastePump = "wet_waste_pump_activation";
        public const string CountersPumpsBuffer = "pump_counters";
        public const string Batch = "batch";
        public const string Commands = "commands";
        /// <summary>
        /// The dotted parameter names start here, apart from the four declared earlier. Each value
        /// is one complete string; none is built at run time from the single-word constants.
        /// </summary>
        public const string AssertResetCounter = "system.assert_reset_counter";
        public const string AxisBackUpDistanceForHoming = "mech.axis_back_up_distance_for_homing";
        public const string AxisLogicalHomePosition = "mech.axis_logical_home_position";
        public const string AxisMoveWaitTimeoutFactor = "mech.axis_move_wait_timeout_factor";
        public const string AxisRotaryStallTimeoutFactor = "mech.axis_rotary_stall_timeout_factor";
        /// <summary>
        /// The block keys mostly share "mds.heat.block." in the value. BlockThermistorType is
        /// "mds.heat.block_thermistor_type" with an underscore, so the dotted-prefix test misses
        /// it. Set points are milli-degrees: 60 °C is 60000.
        /// </summary>
        public const string BlockAtTempWindow = "mds.heat.block.at_temp_window_millidegc";
        /// <summary>
        /// Eight constants from here through BlockFloodSensorThresholdTubeOut share the prefix
        /// "mds.block_flood.". Filtering on that prefix returns exactly these eight.
        /// </summary>
        public const string BlockFloodSensorBypass = "mds.block_flood.sensor_bypass";
        public const string BlockFloodSensorDutyCycle = "mds.block_flood.sensor_duty_cycle";
        public const string BlockFloodSensorTargetReading = "mds.block_flood.target_reading";
        public const string BlockFloodSensorThresholdCutoff = "mds.block_flood.sensor_thershold_cutoff";
        public const string BlockFloodSensorThresholdFloodClear = "mds.block_flood.sensor_thershold_flood_clear";
        public const string BlockFloodSensorThresholdFloodOpaque = "mds.block_flood.sensor_thershold_flood_opaque";
        public const string BlockFloodSensorThresholdSaturation = "mds.block_flood.sensor_threhold_saturation";
        public const string BlockFloodSensorThresholdTubeOut = "mds.block_flood.sensor_thershold_tube_out";
        public const string BlockPrintSetpoint = "mds.heat.block.print_setpoint_millidegc";
        public const string BlockStandbySetpoint = "mds.heat.block.standby_setpoint_millidegc";
        public const string BlockThermistorType = "mds.heat.block_thermistor_type";
        public const string BuzzerAutoStopCycles = "out.buzzer_auto_stop_cycles";
        public const string BuzzerBeepDuration = "out.buzzer_beep_duration_ms";
        public const string BuzzerSilenceDuration = "out.buzzer_silence_duration_ms";
        public const string BuzzerSoundLevel = "out.buzzer_sound_level";
        public const string CartridgeBoardInstalled = "mds.cartridge.board_installed";
        public const string CartridgeCalAveraging = "mds.cartridge.cal_averaging";
        public const string CartridgeCalibrationTimeout = "mds.cartridge.calibration.timeout_ms";
        public const string CartridgeI2cMuxAddress = "mds.cartridge.i2c_mux.address";
        public const string DistanceToWipeHeads = "maint.distance_to_wipe_heads_microns";
        public const string DoorLatchSolinoidHoldingVoltage = "mech.door_latch_solenoid_holding_voltage";
        public const string DoorLatchSolinoidInitialTime = "mech.door_latch_solenoid_initial_time_ms";
        public const string DoorLatchSolinoidInitialVoltage = "mech.door_latch_solenoid_initial_voltage";
        public const string EncoderAlarmTolerancePercentage = "print.encoder_alarm_tolerance_percentage";
        public const string EncoderInterpolatorBitShift = "print.encoder_interpolator_bit_shift";
        public const string EncoderInterpolatorEncoderAveraging = "print.encoder_interpolator_encoder_averaging";
        public const string EncoderInterpolatorFireTargetAveraging = "print.encoder_interpolator_fire_target_averaging";
        /// <summary>
        /// Each fan alarm intercept key has a slope key with the same stem. The non-headboard lower
        /// pair uses "speed_alarm_threshold", with no "lower" segment, while the headboard pairs
        /// put "_hdb" at the end of the threshold segment.
        /// </summary>
        public const string FanSpeedAlarmLowerThresholdIntercept = "env.fan.speed_alarm_threshold.intercept";
        public const string FanSpeedAlarmLowerThresholdSlope = "env.fan.speed_alarm_threshold.slope";
        public const string FanSpeedAlarmUpperThresholdIntercept = "env.fan.speed_alarm_upper_threshold.intercept";
        public const string FanSpeedAlarmUpperThresholdSlope = "env.fan.speed_alarm_upper_threshold.slope";
        public const string FaultResetCounter = "system.fault_reset_counter";
        public const string HandleErrors = "system.handle_errors";
        public const string HdbEnablePcieDelayMs = "hdb.enable_pcie_delay_ms";
        public const string HdbFanSpeedAlarmLowerThresholdIntercept = "env.fan.speed_alarm_lower_threshold_hdb.intercept";
        public const string HdbFanSpeedAlarmLowerThresholdSlope = "env.fan.speed_alarm_lower_threshold_hdb.slope";
        public const string HdbFanSpeedAlarmUpperThresholdIntercept = "env.fan.speed_alarm_upper_threshold_hdb.intercept";
        public const string HdbFanSpeedAlarmUpperThresholdSlope = "env.fan.speed_alarm_upper_threshold_hdb.slope";
        public const string HdbRegMode = "config.hdb_reg_mode";
        public const string HeadboardVoltageTolerance = "hdb.voltage_tolerance_percent";
        public const string HealthMonitorEnable = "devices.health_monitor.enable";
        /// <summary>
        /// There are nine intercept keys and nine slope keys, and the digit in each constant name
        /// equals the value's last segment. For example, HeaterTempCompSlope4 is
        /// "mds.heat.offset.slope.4", so $"mds.heat.offset.intercept.{i}" for i from 0 to 8
        /// rebuilds the intercept list.
        /// </summary>
        public const string HeaterTempCompIntercept0 = "mds.heat.offset.intercept.0";
        public const string HeaterTempCompIntercept1 = "mds.heat.offset.intercept.1";
        public const string HeaterTempCompIntercept2 = "mds.heat.offset.intercept.2";
        public const string HeaterTempCompIntercept3 = "mds.heat.offset.intercept.3";
        public const string HeaterTempCompIntercept4 = "mds.heat.offset.intercept.4";
        public const string HeaterTempCompIntercept5 = "mds.heat.offset.intercept.5";
        public const string HeaterTempCompIntercept6 = "mds.heat.offset.intercept.6";
        public const string HeaterTempCompIntercept7 = "mds.heat.offset.intercept.7";
        public const string HeaterTempCompIntercept8 = "mds.heat.offset.intercept.8";
        public const string HeaterTempCompSlope0 = "mds.heat.offset.slope.0";
        public const string HeaterTempCompSlope1 = "mds.heat.offset.slope.1";
        public const string HeaterTempCompSlope2 = "mds.heat.offset.slope.2";
        public const string HeaterTempCompSlope3 = "mds.heat.offset.slope.3";
        public const string HeaterTempCompSlope4 = "mds.heat.offset.slope.4";
        public const string HeaterTempCompSlope5 = "mds.heat.offset.slope.5";
        public const string HeaterTempCompSlope6 = "mds.heat.offset.slope.6";
        public const string HeaterTempCompSlope7 = "mds.heat.offset.slope.7";
        public const string HeaterTempCompSlope8 = "mds.heat.offset.slope.8";
        public const string KnockingDetectionRollerEnable = "print.roller_knocking_detection_roller_enable";
        public const string KnockingDetectionRollerSpeedMarginPercentage = "print.roller_knocking_roller_speed_margin_percentage";
        public const string KnockingDetectionThetaEnable = "print.roller_knocking_detection_theta_enable";
        public const string KnockingDetectionThetaSpeedMarginPercentage = "print.roller_knocking_theta_speed_margin_percentage";
        public const string LoadCellDisconnectedThresholdA2D = "mech.load_cell_disconnected_threshold_a2d";
        public const string LsEnableMask = "mds.ls.enable_mask";
        /// <summary>
        /// The three per-channel groups run from channel 0 to 5, and each suffix equals the Ch or
        /// trailing digit of the name. So LsPumpRefillTimeoutCh3 is
        /// "mds.ls.pump_refill_timeout_ms.3".
        /// </summary>
        public const string LsFullThresholdCountsCh0 = "mds.ls.full_threshold_counts.0";
        public const string LsFullThresholdCountsCh1 = "mds.ls.full_threshold_counts.1";
        public const string LsFullThresholdCountsCh2 = "mds.ls.full_threshold_counts.2";
        public const string LsFullThresholdCountsCh3 = "mds.ls.full_threshold_counts.3";
        public const string LsFullThresholdCountsCh4 = "mds.ls.full_threshold_counts.4";
        public const string LsFullThresholdCountsCh5 = "mds.ls.full_threshold_counts.5";
        public const string LsHysteresisCounts = "mds.ls.hysteresis_counts";
        public const string LsIdleOffTimeout = "mds.ls.idle_off_timeout_ms";
        public const string LsMinBlockTemp = "mds.ls.min_block_temp_millideg_c";
        public const string LsPumpMinOperatingTime = "mds.ls.pump_min_operating_time_ms";
        public const string LsPumpMinRestTime = "mds.ls.pump_min_rest_time_ms";
        public const string LsPumpRefillTimeoutCh0 = "mds.ls.pump_refill_timeout_ms.0";
        public const string LsPumpRefillTimeoutCh1 = "mds.ls.pump_refill_timeout_ms.1";
        public const string LsPumpRefillTimeoutCh2 = "mds.ls.pump_refill_timeout_ms.2";
        public const string LsPumpRefillTimeoutCh3 = "mds.ls.pump_refill_timeout_ms.3";
        public const string LsPumpRefillTimeoutCh4 = "mds.ls.pump_refill_timeout_ms.4";
        public const string LsPumpRefillTimeoutCh5 = "mds.ls.pump_refill_timeout_ms.5";
        public const string LsPumpSpeed0 = "mds.ls.pump_speed_micro_sps.0";
        public const string LsPumpSpeed1 = "mds.ls.pump_speed_micro_sps.1";
        public const string LsPumpSpeed2 = "mds.ls.pump_speed_micro_sps.2";
        public const string LsPumpSpeed3 = "mds.ls.pump_speed_micro_sps.3";
        public const string LsPumpSpeed4 = "mds.ls.pump_speed_micro_sps.4";
        public const string LsPumpSpeed5 = "mds.ls.pump_speed_micro_sps.5";
        public const string MaxTemp = "mds.heat.max_temp_millidegc";
        public const string MoveToSsSpeed = "maint.move_to_ss_speed_microns_per_sec";
        public const string NumWipesLifetime = "maint.num_wipes_lifetime";
        /// <summary>
        /// Here the name index and the value index differ by three: PWMChannel0 is
        /// "mds.heat.pwm.max.3" and PWMChannel5 is "mds.heat.pwm.max.8". So $"mds.heat.pwm.max.{n +
        /// 3}" equals PWMChannel{n}, while using n directly produces ".0" to ".2", which no
        /// constant here holds.
        /// </summary>
        public const string PWMChannel0 = "mds.heat.pwm.max.3";
        public const string PWMChannel1 = "mds.heat.pwm.max.4";
        public const string PWMChannel2 = "mds.heat.pwm.max.5";
        public const string PWMChannel3 = "mds.heat.pwm.max.6";
        public const string PWMChannel4 = "mds.heat.pwm.max.7";
        public const string PWMChannel5 = "mds.heat.pwm.max.8";
        /// <summary>
        /// All fifteen print-head axis keys share "mech.ph_axis_". PhParkingPosition sits under
        /// "print.", so a filter on the mech prefix does not return it.
        /// </summary>
        public const string PhAxisAccel = "mech.ph_axis_accel_microsteps_per_sec2";
        public const string PhAxisAccelCurrent = "mech.ph_axis_accel_current_amps";
        public const string PhAxisEndCurrent = "mech.ph_axis_end_current_amps";
        public const string PhAxisFastHomeSpeed = "mech.ph_axis_fast_home_speed_microns_per_sec";
        public const string PhAxisFullStepResolution = "mech.ph_axis_full_step_resolution";
        public const string PhAxisLogicalIdLimit = "mech.ph_axis_logical_id_limit";
        public const string PhAxisLogicalOdLimit = "mech.ph_axis_logical_od_limit";
        public const string PhAxisMaximumHomeDistance = "mech.ph_axis_maximum_home_distance_microns";
        public const string PhAxisMaximumLength = "mech.ph_axis_maximum_length_microns";
        public const string PhAxisMicrostepFactor = "mech.ph_axis_microstep_factor";
        public const string PhAxisMinimizeBacklashDistance = "mech.ph_axis_minimize_backlash_distance_microns";
        public const string PhAxisMoveCurrentAmps = "mech.ph_axis_move_current_amps";
        public const string PhAxisMoveSpeed = "mech.ph_axis_move_speed_microns_per_sec";
        public const string PhAxisPositionOutOfRangeErrorEnable = "mech.ph_axis_position_out_of_range_error_enable";
        public const string PhAxisSlowHomeSpeed = "mech.ph_axis_slow_home_speed_microns_per_sec";
        public const string PhParkingPosition = "print.ph_parking_position_microns";
        public const string PlatterAxisFastHomeSpeed = "mech.platter_axis_fast_home_speed_microns_per_sec";
        public const string PlatterAxisMaximumHomeDistance = "mech.platter_axis_maximum_home_distance_microns";
        public const string PlatterAxisMaximumLength = "mech.platter_axis_maximum_length_microns";
        public const string PlatterAxisMoveSpeed = "mech.platter_axis_move_speed_microns_per_sec";
        public const string PlatterAxisSlowHomeSpeed = "mech.platter_axis_slow_home_speed_microns_per_sec";
        public const string PostPrintTimeout = "mds.heat.post_print_timeout_ms";
        public const string PrePrintTimeout = "mds.heat.pre_print_timeout_ms";
        public const string PreheaterAtTempWindow = "mds.heat.preheater.at_temp_window_millidegc";
        public const string PreheaterHysteresisWindow = "mds.heat.preheater.hysteresis_window_millidegc";
        public const string PreheaterPrintSetpoint = "mds.heat.preheater.print_setpoint_millidegc";
        public const string PreheaterStandbySetpoint = "mds.heat.preheater.standby_setpoint_millidegc";
        public const string PreheaterThermistorType = "mds.heat.preheater.thermistor_type";
        public const string PreprintPlatterAxisMove = "mech.preprint_platter_axis_move_microns_per_sec";
        public const string PreprintPlatterPosition = "mech.preprint_platter_position_microns";
        public const string PressureSensorOffsetCount = "mds.pv.pressure_sensor_offset_counts";
        public const string PrintBlockHysteresisWindow = "mds.heat.block.hysteresis_window_millidegc";
        public const string PrintEventTimeoutFactor = "print.print_event_timeout_factor";
        public const string PrintblockPrintheadTempDeltaWindow = "mds.heat.block_printhead_temp_delta_window_millidegc";
        public const string PrintblockTempDeltaWindow = "mds.heat.block.temp_delta_window_millidegc";
        public const string PrintedTravels = "system.printed_travels";
        public const string PrintheadAtTempWindow = "mds.heat.printhead.at_temp_window_millidegc";
        public const string PrintheadHysteresisWindow = "mds.heat.printhead.hysteresis_window_millidegc";
        public const string PrintingTimeout = "print.printing_timeout";
        public const string PvAbsoluteMax = "mds.pv.absolute_max_millipsi";
        public const string PvCurrentHigh = "mds.pv.current.high.milliamps";
        public const string PvCurrentHighThrehold = "mds.pv.current.high.threhold_sps";
        public const string PvCurrentLow = "mds.pv.current.low.milliamps";
        public const string PvCurrentLowThrehold = "mds.pv.current.low.threhold_sps";
        public const string PvDGain = "mds.pv.d_gain";
        public const string PvEnable = "mds.pv.enable";
        public const string PvFfGain = "mds.pv.ff_gain";
        public const string PvIGain = "mds.pv.i_gain";
        public const string PvILimit = "mds.pv.ilimit";
        public const string PvLeakdetectVelocity = "mds.pv.leakdetect_velocity_micro_sps";
        public const string PvPGain = "mds.pv.p_gain";
        public const string PvPumpAccel = "mds.pv.pump_accel";
        public const string PvPumpMaxRpmDlampFactor = "mds.pv.pump_max_rpm_clamp_factor";
        public const string PvPurgeSpeed = "mds.pv.purge.speed_micro_sps";
        public const string PvRecoveredPressure = "mds.pv.recovered_pressure_millipsi";
        public const string PvSetpointThresholdThouInh2o = "mds.pv.vacuum.setpoint_threshold_thou_inh2o";
        public const string PvSettlingTime = "mds.pv.vacuum_stable_time_ms";
        public const string PvStableDeviationTime = "mds.pv.leakdetect_time_ms";
        public const string PvVacuumSetpoint = "mds.pv.vacuum.setpoint_thou_inh2o";
        public const string RollerAfterJobRunTime = "mech.roller_after_job_run_time_seconds";
        public const string RollerAxisAccelCurrent = "mech.roller_axis_accel_current_amps";
        public const string RollerAxisMicrostepFactor = "mech.roller_axis_microstep_factor";
        public const string RollerAxisMoveCurrent = "mech.roller_axis_move_current_amps";
        public const string RollerBathNotInPlaceByPass = "devices.roller_bath_is_override";
        public const string RollerDegreesFromPrinthead = "mech.roller_degrees_from_printhead";
        public const string RollerGearRatio = "mech.roller_gear_ratio";
        public const string RollerStallDetectionEnable = "print.roller_stall_detection_enable";
        public const string SerdesErrorCounter = "fpga.serdes_error_counter";
        public const string ServiceStationAvailable = "maint.service_station_available";
        public const string SimulatePrinting = "print.simulate_printing";
        public const string SsPosition = "maint.ss_position_microns";
        public const string StandbyTimeout = "mds.heat.standby_timeout_ms";
        public const string StepperDriverOvercurrentShutdownEnable = "mech.stepper_l6482_overcurrent_shutdown_enable";
        public const string StepperL6482OcdThreshold = "mech.stepper_l6482_ocd_threshold";
        /// <summary>
        /// The service-station axis values are in milli-degrees rather than microns, so 90° is
        /// 90000 and a 5° per second speed is 5000.
        /// </summary>
        public const string SvsAxisFastHomeSpeed = "mech.svs_axis_fast_home_speed_millideg_per_sec";
        public const string SvsAxisFullStepResolution = "mech.svs_axis_full_step_resolution";
        public const string SvsAxisMaxHomeDistance = "mech.svs_axis_max_home_distance_millideg";
        public const string SvsAxisMicrostepFactor = "mech.svs_axis_microstep_factor";
        public const string SvsAxisMoveSpeed = "mech.svs_axis_move_speed_millideg_per_sec";
        public const string SvsAxisNegativeLimit = "mech.svs_axis_negative_limit_millideg";
        public const string SvsAxisPositionOutOfRangeErrorEnable = "mech.svs_axis_position_out_of_range_error_enable";
        public const string SvsAxisPositiveLimit = "mech.svs_axis_positive_limit_millideg";
        public const string SvsAxisSlowHomeSpeed = "mech.svs_axis_slow_home_speed_millideg_per_sec";
        public const string SyntheticIndexPeriod = "print.synthetic_index_period";
        public const string SystemPanelMbUsbDownTimeout = "system.panel_mb_usb_down_timeout";
        public const string TemperatureBuildMinFanDuty = "env.temperature.build.min_fan_duty";
        public const string TemperatureBuildPTerm = "env.temperature.build.p_term";
        public const string TemperatureBuildSetpoint = "env.temperature.build.setpoint_millideg_c";
        public const string TemperatureMCFanDutyForIJM = "env.temperature.model.intermediate.duty";
        public const string TemperatureMCFanTimeoutForIJM = "env.temperature.model.timeout";
        /// <summary>
        /// The three model fan duty keys differ only in the swath count in the last segment:
        /// "1_swath", "2_swath" or "3_swath".
        /// </summary>
        public const string TemperatureModelDuty1Swath = "env.temperature.model.duty.1_swath";
        public const string TemperatureModelDuty2Swath = "env.temperature.model.duty.2_swath";
        public const string TemperatureModelDuty3Swath = "env.temperature.model.duty.3_swath";
        public const string TemperatureUpperFanDuty = "env.temperature.upper.min_fan_duty";
        public const string TemperatureUpperPTerm = "env.temperature.upper.p_term";
        public const string TemperatureUpperSetpoint = "env.temperature.upper.setpoint_millideg_c";
        public const string ThetaAxisAccel = "mech.theta_axis_accel_microsteps_per_sec2";
        public const string ThetaAxisAccelCurrent = "mech.theta_axis_accel_current_amps";
        public const string ThetaAxisGearRatio = "mech.theta_axis_gear_ratio";
        public const string ThetaAxisMicrostepFactor = "mech.theta_axis_microstep_factor";
        public const string ThetaAxisMoveCurrent = "mech.theta_axis_move_current_amps";
        public const string ThetaEncoderAlarmErrorEnable = "print.theta_encoder_alarm_error_enable";
        public const string ThetaStallDetectionEnable = "print.theta_stall_detection_enable";
        public const string TravelMoveDelay = "print.travel_move_delay_degrees";
        /// <summary>
        /// Most UV lamp keys share "mech.uv_lamp_axis_". UvLampMaximumHomeDistance is
        /// "mech.uv_lamp_maximum_home_distance_microns", so that prefix does not cover it.
        /// </summary>
        public const string UvLampAxisAccel = "mech.uv_lamp_axis_accel_microsteps_per_sec2";
        public const string UvLampAxisAccelCurrent = "mech.uv_lamp_axis_accel_current_amps";
        public const string UvLampAxisDegreesFromPrinthead = "mech.uv_lamp_axis_degrees_from_printhead";
        public const string UvLampAxisEndCurrent = "mech.uv_lamp_axis_end_current_amps";
        public const string UvLampAxisFastHomeSpeed = "mech.uv_lamp_axis_fast_home_speed_microns_per_sec";
        public const string UvLampAxisFullStepResolution = "mech.uv_lamp_axis_full_step_resolution";
        public const string UvLampAxisLogicalIdLimit = "mech.uv_lamp_axis_logical_id_limit";
        public const string UvLampAxisLogicalOdLimit = "mech.uv_lamp_axis_logical_od_limit";
        public const string UvLampAxisMaximumLength = "mech.uv_lamp_axis_maximum_length_microns";
        public const string UvLampAxisMicrostepFactor = "mech.uv_lamp_axis_microstep_factor";
        public const string UvLampAxisMoveCurrent = "mech.uv_lamp_axis_move_current_amps";
        public const string UvLampAxisMoveSpeed = "mech.uv_lamp_axis_move_speed_microns_per_sec";
        public const string UvLampAxisPositionOutOfRangeErrorEnable = "mech.uv_lamp_axis_position_out_of_range_error_enable";
        public const string UvLampAxisSlowHomeSpeed = "mech.uv_lamp_axis_slow_home_speed_microns_per_sec";
        public const string UvLampMaximumHomeDistance = "mech.uv_lamp_maximum_home_distance_microns";
        public const string VacuumSensorOffsetCount = "mds.pv.vacuum_sensor_offset_counts";
        public const string WasteBoardInstalled = "maint.waste_board_installed";
        /// <summary>
        /// The waste pump keys mix separators. The after-job and speed keys use "mech.waste_pump."
        /// with a dot, while the duty-cycle keys use "mech.waste_pump_duty_cycle_", so one prefix
        /// test cannot collect all four.
        /// </summary>
        public const string WastePumpAfterJobRunTime = "mech.waste_pump.after_job_run_time_seconds";
        public const string WastePumpDutyCycleOffTime = "mech.waste_pump_duty_cycle_off_time_msec";
        public const string WastePumpDutyCycleOnTime = "mech.waste_pump_duty_cycle_on_time_msec";
        public const string WastePumpSpeed = "mech.waste_pump.speed_motor_rps";
        public const string WatchdogResetCounter1 = "system.watchdog_reset_counter1";
        public const string WatchdogResetCounter2 = "system.watchdog_reset_counter2";
        /// <summary>
        /// The wet-waste timeouts end in "_sec" and count seconds, unlike the millisecond timeouts
        /// elsewhere. Two minutes is 120 here.
        /// </summary>
        public const string WetWasteAfterJobTimeout = "mech.wet_waste_after_job_timeout_sec";
        public const string WetWasteBackPumpingTimeout = "mech.wet_waste_back_pumping_timeout_sec";
        public const string WetWasteBackSpeed = "mech.wet_waste_back_speed";
        public const string WetWasteHighSpeed = "mech.wet_waste_high_speed";
        public const string WetWasteInsertedTimeout = "mech.wet_waste_inserted_timeout_sec";
        public const string WetWasteLoadCellGapA2D = "mech.wet_waste_load_cell_gap_a2d";
        public const string WetWasteLoadCellInstalled = "maint.load_cell_installed";
        public const string WetWasteMaxWeightInA2D = "mech.wet_waste_full_weight";
        public const string WetWasteMinWeightInA2D = "mech.wet_waste_empty_weight_a2d";
        public const string WetWasteNormalSpeed = "mech.wet_waste_normal_speed";
        public const string WipeInStartPosition = "maint.ss_wipe_in_start_microns";
        public const string WiperContactAngle = "maint.wiper_contact_angle_millideg";
        public const string WiperExtraAngle = "maint.wiper_extra_angle_millideg";
        public const string ZAxisAccel = "mech.z_axis_accel_microsteps_per_sec2";
        public const string ZAxisAccelCurrent = "mech.z_axis_accel_current_amps";
        public const string ZAxisEndCurrent = "mech.z_axis_end_current_amps";
        public const string ZAxisFullStepResolution = "mech.z_axis_full_step_resolution";
        public const string ZAxisMicrostepFactor = "mech.z_axis_microstep_factor";
        public const string ZAxisMoveCurrent = "mech.z_axis_move_current_amps";
        public const string ZAxisPositionOutOfRangeErrorEnable = "mech.z_axis_position_out_of_range_error_enable";
        public const string SystemOnTime = "system.on_time_seconds";
        /// <summary>
        /// WiperWipes and NumWipesLifetime share "maint.num_wipes_" and differ in the last part:
        /// "current_wiper" versus "lifetime".
        /// </summary>
        public const string WiperWipes = "maint.num_wipes_current_wiper";
    }
}
