/*
 * Converts protobuf message types from the GalleNo namespace into the model, hardware-resource,
 * parameter, counter and slice objects the rest of the program works with, through one static
 * class of stateless builder methods. Composite builders such as the printer-state,
 * service-control, version-resource and mode-material builders call the smaller builders for each
 * nested message, so one call walks a whole message tree. The class has no fields, so no state is
 * shared between calls and calls can come in any order. Many builders return null for a null
 * message, while others return an empty list or a default-constructed object, as noted at each
 * method. Wire enums cross over by casting their numeric values, timestamps become local DateTime
 * values, and doubles are narrowed to float wherever the target type stores float.
 */
namespace Common.CommandServer.Utilities
{
    using Business;
    using Business.Configuration;
    using Business.Interfaces.Configuration;
    using Business.Interfaces.Models;
    using Business.Interfaces.Wrappers;
    using Business.Models;
    using Business.Operations;
    using Business.Wrappers;
    using DataAccess.Counters;
    using DataAccess.Entities;
    using DataAccess.Parameters;
    using DataAccess.Values;
    using Google.Protobuf.WellKnownTypes;
    using Google.Protobuf.Collections;
    using QuavaVio;
    using Common.Hardware;
    using Common.Hardware.Configuration;
    using Common.Hardware.Interfaces.Printer;
    using Common.Hardware.Interfaces.Resources;
    using Common.Hardware.Printer;
    using Common.Hardware.Resources;
    using Common.Hardware.Simulation.Devices;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces;
    using Common.Services.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GalleNo;
    using Jaldetia.Common.Utilities.Logging;
    using static Common.Hardware.Simulation.Devices.SimulatedMainBoardDevice;
    using Alert = GalleNo.Alert;
    using Material = Common.Business.Models.Material;
    using CartridgeInfo = Common.Business.Models.CartridgeInfo;
    using MaterialReservoirStatus = Common.Hardware.Printer.MaterialReservoirStatus;
    using AlertActions = GalleNo.AlertActions;

    /// <summary>
    /// Holds only static conversion methods. Four of them are extension methods, on
    /// TimeSpanMessage, PrinterState, ServiceControlData and WasteInfo, so callers can write
    /// message.BuildX() as well as calling them through the class.
    /// </summary>
    public static class MessageToClass
    {
        #region ParameterValue

        /// <summary>
        /// The message's numeric ParameterType is cast straight to ParameterIDs, so the wire
        /// numbering must match the enum's underlying values. A number with no named member still
        /// produces an enum value rather than an error, because C# enum casts are not
        /// range-checked.
        /// </summary>
        public static Services.Models.IntegerParameterValue BuildIntegerParameterValue(GalleNo.IntegerParameterValue param)
        {
            return new Services.Models.IntegerParameterValue((ParameterIDs)param.ParameterType, param.Value);
        }

        /// <summary>
        /// The double carried on the wire is narrowed to float, so precision beyond about seven
        /// significant digits is lost; for example 0.1234567891 is stored as roughly 0.12345679.
        /// </summary>
        public static FloatParameterValue BuildFloatParameterValue(DoubleParameterValue param)
        {
            return new FloatParameterValue((ParameterIDs)param.ParameterType, (float)param.Value);
        }

        /// <summary>
        /// Same ID cast as the integer builder; the boolean value passes through unchanged.
        /// </summary>
        public static Services.Models.BooleanParameterValue BuildBooleanParameterValue(GalleNo.BooleanParameterValue param)
        {
            return new Services.Models.BooleanParameterValue((ParameterIDs)param.ParameterType, param.Value);
        }

        /// <summary>
        /// Same ID cast as the integer builder; the string is passed on as the message holds it.
        /// </summary>
        public static Services.Models.StringParameterValue BuildStringParameterValue(GalleNo.StringParameterValue param)
        {
            return new Services.Models.StringParameterValue((ParameterIDs)param.ParameterType, param.Value);
        }

        /// <summary>
        /// Flattens the four typed repeated fields into one list grouped by type: all integers
        /// first, then doubles, then booleans, then strings, each group in message order. For
        /// example two integers and one string give a three-item list with the string last. A
        /// request whose four fields are all empty gives an empty list, not null; the request
        /// itself must be non-null because its fields are read directly.
        /// </summary>
        public static List<IParameterValue> BuildParameterValueList(ParameterValuesMessage request)
        {
            var parameterValueList = new List<IParameterValue>();

            foreach (GalleNo.IntegerParameterValue integerParam in request.IntegerParameterValues)
            {
                parameterValueList.Add(BuildIntegerParameterValue(integerParam));
            }

            foreach (DoubleParameterValue floatParam in request.DoubleParameterValues)
            {
                parameterValueList.Add(BuildFloatParameterValue(floatParam));
            }

            foreach (GalleNo.BooleanParameterValue booleanParam in request.BooleanParameterValues)
            {
                parameterValueList.Add(BuildBooleanParameterValue(booleanParam));
            }

            foreach (GalleNo.StringParameterValue stringParam in request.StringParameterValues)
            {
                parameterValueList.Add(BuildStringParameterValue(stringParam));
            }

            return parameterValueList;
        }

        #endregion ParameterValue

        #region Properties

        /// <summary>
        /// Property values are keyed by name and description rather than by a ParameterIDs value,
        /// so unlike the parameter builders no enum cast is involved.
        /// </summary>
        public static Services.Models.IntegerPropertyValue BuildIntegerPropertyValue(GalleNo.IntegerPropertyValue prop)
        {
            return new Services.Models.IntegerPropertyValue(prop.Name, prop.Description, prop.Value);
        }

        /// <summary>
        /// Narrows the double to float with the same precision loss as BuildFloatParameterValue.
        /// </summary>
        public static FloatPropertyValue BuildFloatPropertyValue(DoublePropertyValue prop)
        {
            return new FloatPropertyValue(prop.Name, prop.Description, (float)prop.Value);
        }

        public static Services.Models.BooleanPropertyValue BuildBooleanPropertyValue(GalleNo.BooleanPropertyValue prop)
        {
            return new Services.Models.BooleanPropertyValue(prop.Name, prop.Description, prop.Value);
        }

        public static Services.Models.StringPropertyValue BuildStringPropertyValue(GalleNo.StringPropertyValue prop)
        {
            return new Services.Models.StringPropertyValue(prop.Name, prop.Description, prop.Value);
        }

        /// <summary>
        /// Produces the same type-grouped order as BuildParameterValueList: integers, doubles,
        /// booleans, then strings. Empty repeated fields give an empty list rather than null.
        /// </summary>
        public static List<IPropertyValue> BuildPropertyValueList(PropertyValueMessage request)
        {
            var propertyValueList = new List<IPropertyValue>();

            foreach (GalleNo.IntegerPropertyValue integerProp in request.IntegerPropertyValues)
            {
                propertyValueList.Add(BuildIntegerPropertyValue(integerProp));
            }

            foreach (DoublePropertyValue floatProp in request.DoublePropertyValues)
            {
                propertyValueList.Add(BuildFloatPropertyValue(floatProp));
            }

            foreach (GalleNo.BooleanPropertyValue booleanProp in request.BooleanPropertyValues)
            {
                propertyValueList.Add(BuildBooleanPropertyValue(booleanProp));
            }

            foreach (GalleNo.StringPropertyValue stringProp in request.StringPropertyValues)
            {
                propertyValueList.Add(BuildStringPropertyValue(stringProp));
            }

            return propertyValueList;
        }

        #endregion Properties

        #region TimeSpan

        /// <summary>
        /// Extension form that unwraps the message's Duration and hands it to the overload below,
        /// so both entry points share one conversion.
        /// </summary>
        public static System.TimeSpan BuildTimeSpan(this TimeSpanMessage timeSpanMessage)
        {
            return BuildTimeSpan(timeSpanMessage.Duration);
        }

        /// <summary>
        /// Duration.ToTimeSpan combines seconds and nanoseconds into ticks; for example 90 seconds
        /// plus 500000000 nanos gives 00:01:30.5. The null-conditional call yields a nullable
        /// TimeSpan, which is then cast back to a plain TimeSpan.
        /// </summary>
        public static System.TimeSpan BuildTimeSpan(Duration duration)
        {
            return (System.TimeSpan)duration?.ToTimeSpan();
        }

        /// <summary>
        /// Timestamp.ToDateTime yields a UTC DateTime, and ToLocalTime moves it into the machine's
        /// time zone, so every date built in this class is local time; for example 12:00 UTC
        /// becomes 14:00 on a machine at UTC+2. The method is called on the timestamp directly, so
        /// it expects a timestamp to be present.
        /// </summary>
        public static DateTime BuildDateTime(Timestamp time)
        {
            return time.ToDateTime().ToLocalTime();
        }

        #endregion TimeSpan

        /// <summary>
        /// The cast binds before the subtraction, so the wire value is turned into PrinterStatus
        /// first and then moved down by one: the wire enum is numbered one higher than
        /// PrinterStatus. For example wire value 3 maps to the PrinterStatus whose underlying value
        /// is 2, and wire value 1 maps to 0.
        /// </summary>
        public static PrinterStatus ConvertPrinterStatus(PrinterStatusMessage.Types.ePrinterStatus printerStatus)
        {
            return (PrinterStatus)printerStatus - 1;
        }

        #region VersionResource

        /// <summary>
        /// Builds a full version resource in both cases, so callers get an object to read even when
        /// no version message was received.
        /// </summary>
        public static IVersionResource BuildVersionResource(VersionResourceMessage versionResourceMessage)
        {
            // Used for both bootloader date slots in the null branch, so an absent message gives a
            // resource stamped with the current local time rather than DateTime.MinValue.
            var utcNow = DateTime.Now;

            // A null message yields empty strings, false and the zeroed sub-resources made by
            // calling the three builders below with null, so the nested resources are not null on
            // this path. In the filled branch the six empty strings occupy constructor slots the
            // message has no fields for, the two bootloader versions arrive as timestamps
            // converted to local DateTime, and Error is copied only in this branch.
            return versionResourceMessage == null ?
                  new VersionResource("", "", "", "", "", "", "", false, "", BuildHeadboardResource(null), "", BuildTmbResource(null), BuildDaughterBoardResource(null),"","","","", "", "", "", "",utcNow,utcNow,"","")
                  :
                  new VersionResource(versionResourceMessage.BuildTime,
                          versionResourceMessage.Branch,
                          versionResourceMessage.BootRevision,
                          versionResourceMessage.CompilerVersion,
                          versionResourceMessage.FirmwareVersion,
                          versionResourceMessage.PartId,
                          versionResourceMessage.SerialNumber,
                          versionResourceMessage.HasTcl,
                          versionResourceMessage.MainBoardFpgaVersion,
                          BuildHeadboardResource(versionResourceMessage.Headboard),
                          versionResourceMessage.ExpansionBoardVersion,
                          BuildTmbResource(versionResourceMessage.Tmb),
                          BuildDaughterBoardResource(versionResourceMessage.DaughterBoardVersion),
                          versionResourceMessage.BoardRevision,
                          versionResourceMessage.DaughterBoardType, 
                          "", "", "", "", "", "", BuildDateTime(versionResourceMessage.MiniBootLoaderVersion), BuildDateTime(versionResourceMessage.BootLoaderVersion),
                          versionResourceMessage.ExpansionBoardFwVersion, versionResourceMessage.ExpansionBoardHwVersion)
                  {
                      Error = versionResourceMessage.Error
                  };
        }

        /// <summary>
        /// A missing headboard becomes a resource with all seven numeric fields set to zero,
        /// letting BuildVersionResource pass it on without a null check.
        /// </summary>
        public static IHeadboardResource BuildHeadboardResource(GalleNo.HeadboardResource headboardResource)
        {
            return headboardResource == null ?
                new Common.Hardware.Resources.HeadboardResource(0, 0, 0, 0, 0, 0, 0)
                :
                new Common.Hardware.Resources.HeadboardResource(headboardResource.Version,
                    headboardResource.Year,
                    headboardResource.Month,
                    headboardResource.Day,
                    headboardResource.AgileNumber,
                    headboardResource.AssemblyVersion,
                    headboardResource.DaughterBoardType
                );
        }

        /// <summary>
        /// A missing TMB message becomes a resource with four empty strings; otherwise id, version,
        /// board and board version are copied in that order.
        /// </summary>
        public static ITmbResource BuildTmbResource(GalleNo.TmbResource tmb)
        {
            return tmb == null ?
                new Common.Hardware.Resources.TmbResource("", "", "", "")
                :
                new Common.Hardware.Resources.TmbResource(tmb.Id, tmb.Version, tmb.Board, tmb.BoardVersion);
        }

        /// <summary>
        /// A missing daughter board message becomes a resource with three empty strings; otherwise
        /// id, version and board are copied.
        /// </summary>
        public static IDaughterBoardResource BuildDaughterBoardResource(GalleNo.DaughterBoardResource daughterBoardResource)
        {
            return daughterBoardResource == null ?
                new Common.Hardware.Resources.DaughterBoardResource("", "", "")
                :
                new Common.Hardware.Resources.DaughterBoardResource(daughterBoardResource.Id, daughterBoardResource.Version, daughterBoardResource.Board);
        }

        #endregion VersionResource

        #region PrintBlock

        /// <summary>
        /// A null message returns a default-constructed PressVac instead of null, so the caller
        /// always has an object; otherwise each reading and setting is copied across by property
        /// name.
        /// </summary>
        public static IPressVac BuildPressVac(PressVacMessage pressVacMessage)
        {
            return pressVacMessage == null ?
                new PressVac()
                :
                new PressVac {
                    Enabled = pressVacMessage.Enabled,
                    CurrentLevel = pressVacMessage.CurrentLevel,
                    CurrentPressurePsi = pressVacMessage.CurrentPressurePsi,
                    SetLevel = pressVacMessage.SetLevel,
                    ValveStatus = pressVacMessage.ValveStatus,
                    PumpRps = pressVacMessage.PumpRps,
                    BlockFloodSensorReading = pressVacMessage.BlockFloodSensorReading
                };
        }

        /// <summary>
        /// Returns an empty list for a null field, so callers can iterate the result without
        /// checking. Each printhead message wraps its heater and reservoir data one level deeper
        /// (Heater.Heater, MaterialReservoirStatus.MaterialReservoirStatus), and both wrappers must
        /// be set since they are dereferenced directly. The EStatus number is cast to
        /// PrintheadStatus by value.
        /// </summary>
        public static IList<IPrinthead> BuildPrintheadsList(RepeatedField<GalleNo.Printhead> protoPrintheadsList)
        {
            IList<IPrinthead> printheads = new List<IPrinthead>();
            if (protoPrintheadsList == null)
                return printheads;

            foreach (var printhead in protoPrintheadsList)
            {
                printheads.Add(new Common.Hardware.Printer.Printhead(printhead.Channel,
                    (PrintheadStatus)printhead.EStatus,
                    new Heater(printhead.Heater.Heater.CurrentTemperature,
                        printhead.Heater.Heater.SetTemperature,
                        printhead.Heater.Heater.Pwm,
                        printhead.Heater.Heater.AtTemperature),
                     new MaterialReservoirStatus(printhead.MaterialReservoirStatus.MaterialReservoirStatus.IsFull,
                        printhead.MaterialReservoirStatus.MaterialReservoirStatus.Level,
                        printhead.MaterialReservoirStatus.MaterialReservoirStatus.Threshold,
                        printhead.MaterialReservoirStatus.MaterialReservoirStatus.PumpSpeedSps,
                        printhead.MaterialReservoirStatus.MaterialReservoirStatus.PumpTurnOnCounter)));

            }

            return printheads;
        }

        /// <summary>
        /// Returns an empty list for a null field. Unlike the printhead builder, each channel
        /// heater message holds its heater fields one level down only (Heater), and the channel
        /// number leads the constructor arguments.
        /// </summary>
        public static IList<IChannelHeater> BuildChannelBlockHeatersList(RepeatedField<GalleNo.ChannelHeater> protoChannelHeatersList)
        {
            IList<IChannelHeater> heaters = new List<IChannelHeater>();
            if (protoChannelHeatersList == null)
                return heaters;

            foreach (var heater in protoChannelHeatersList)
            {
                heaters.Add(new Common.Hardware.Printer.ChannelHeater(heater.Channel,
                    heater.Heater.CurrentTemperature,
                    heater.Heater.SetTemperature,
                    heater.Heater.Pwm,
                    heater.Heater.AtTemperature));

            }

            return heaters;
        }

        /// <summary>
        /// A missing heater message becomes a heater at zero current and set temperature, zero PWM
        /// and not at temperature, so the result is usable without a null check.
        /// </summary>
        public static IHeater BuildPreheater(HeaterMessage heaterMessage)
        {
            return heaterMessage == null ?
                new Heater(0,0,0,false)
                :
                new Heater(heaterMessage.CurrentTemperature,
                  heaterMessage.SetTemperature,
                  heaterMessage.Pwm,
                  heaterMessage.AtTemperature);
        }

        #endregion PrintBlock

        #region RGB Led Strip

        /// <summary>
        /// Returns an empty list for a null field. Each strip is created from its name and index,
        /// then the red, green and blue channels are set before the combined RgbValue, so RgbValue
        /// is the last value written to the strip.
        /// </summary>
        public static IList<IRgbLedStrip> BuildRgbLedStripList(RepeatedField<GalleNo.RgbLedStrip> protoRgbLedStripList)
        {
            IList<IRgbLedStrip> rgbLedStrips = new List<IRgbLedStrip>();
            if (protoRgbLedStripList == null)
                return rgbLedStrips;

            foreach (var rgbLedStrip in protoRgbLedStripList)
            {
                var strip = new Common.Hardware.Printer.RgbLedStrip(rgbLedStrip.Name, rgbLedStrip.Index);
                strip.Red = rgbLedStrip.Red;
                strip.Green = rgbLedStrip.Green;
                strip.Blue = rgbLedStrip.Blue;
                strip.RgbValue = rgbLedStrip.RgbValue;

                rgbLedStrips.Add(strip);
            }

            return rgbLedStrips;
        }
        #endregion RGB Led Strip

        #region Status Response

        /// <summary>
        /// Extension method that always returns a PrinterState: a null message yields a
        /// default-constructed state, otherwise each field is copied across. Nested groups such as
        /// parameters, properties, alerts and jobs go through the builders below, which can leave
        /// them null.
        /// </summary>
        public static IPrinterState BuildPrinterState(this GalleNo.PrinterState printerStateMessage)
        {
            Services.PrinterState printerState = new Services.PrinterState();
            if (printerStateMessage == null)
                return printerState;

            // ApplicationState, AcknowledgementRequired and StopWizard below are cast by numeric
            // value, so the wire and Services enums must share numbering.
            printerState.ApplicationState = (Services.ApplicationState)printerStateMessage.ApplicationState;
            printerState.SystemState = printerStateMessage.SystemState;
            printerState.AcknowledgementRequired = (Services.UserAction)printerStateMessage.AcknowledgementRequired;
            // When SelectFromList is null the state keeps whatever default the PrinterState
            // constructor gave it; ToArray makes a separate array, so later changes to the message
            // do not reach the state.
            if (printerStateMessage.SelectFromList != null)
                printerState.SelectFromList = printerStateMessage.SelectFromList.ToArray();
            // Both builders return null when the sub-message is absent, so UpdateParameters and
            // UpdateProperties are null, not empty, in that case.
            printerState.UpdateParameters = BuildParameters(printerStateMessage.UpdateParameters);
            printerState.UpdateProperties = BuildProperties(printerStateMessage.UpdateProperties);
            printerState.UserPrompt = printerStateMessage.UserPrompt;
            printerState.MaintenanceOperationData = printerStateMessage.MaintenanceOperationData;
            printerState.MaintenanceSequence = printerStateMessage.MaintenanceSequence;
            printerState.CurrentOperation = printerStateMessage.CurrentOperation;
            printerState.CurrentOperationAlias = printerStateMessage.CurrentOperationAlias;
            // Alerts come back as Error objects with local-time dates; a null field leaves Alerts
            // null.
            printerState.Alerts = BuildAlerts(printerStateMessage.Alerts);
            // Null unless the message carries a non-empty job, so a null CurrentPrintJob means no
            // job is reported.
            printerState.CurrentPrintJob = BuilCurrentPrintJob(printerStateMessage.CurrentPrintJob);
            printerState.ResumeStudioJob = BuildResumeStudioJob(printerStateMessage.ResumeStudioJob);
            printerState.StopWizard = (Services.StopWizard)printerStateMessage.StopWizard;
            printerState.IsLastOperation = printerStateMessage.IsLastOperation;
            printerState.WizardName = printerStateMessage.WizardName;
            printerState.PrintHeadsSetTemperature = printerStateMessage.PrintHeadsSetTemperature;
            printerState.PrintHeadsAverageTemperature = printerStateMessage.PrintHeadsAverageTemperature;
            printerState.IsInstallerReady = printerStateMessage.IsInstallerReady;
            printerState.IsUsbInstallerReady = printerStateMessage.IsUsbInstallerReady;
            printerState.FirmwareUpdateProgressIndex = (uint)printerStateMessage.FirmwareUpdateProgressIndex;
            printerState.IsCycloneInitialized = printerStateMessage.IsCycloneInitialized;
            printerState.CurrentWorkingMode = printerStateMessage.CurrentWorkingMode;
            // Copied with ToArray like the lists above, but without a null check, so this field is
            // read on every call.
            printerState.VirtualChannelAssociations = printerStateMessage.VirtualChannelAssociations.ToArray();
            printerState.IsBitRunning = printerStateMessage.IsBitRunning;
            // Same null guard as SelectFromList: a null LoopFromList leaves the state's default in
            // place.
            if (printerStateMessage.LoopFromList != null)
                printerState.LoopFromList = printerStateMessage.LoopFromList.ToArray();

            return printerState;
        }

        /// <summary>
        /// Returns null for a missing message and also for one whose IsEmpty flag is set, so
        /// callers treat both the same way: no job to resume.
        /// </summary>
        public static IResumeStudioJob BuildResumeStudioJob(GalleNo.ResumeStudioJob resumeStudioJob)
        {
            if (resumeStudioJob == null || resumeStudioJob.IsEmpty)
                return null;

            return new Services.Models.ResumeStudioJob(resumeStudioJob.JobName, resumeStudioJob.JobId, resumeStudioJob.ResumeJobAtSlice);   
        }

        /// <summary>
        /// Returns null for a missing or empty job. The wire Status number is cast to
        /// PrintJobStatus by value, and start, end and remaining times are passed on in the form
        /// the message holds them.
        /// </summary>
        public static IPrintJob BuilCurrentPrintJob(CurrentPrintJob currentPrintJob)
        {
            if (currentPrintJob == null || currentPrintJob.IsEmpty)
                return null;

            return new Protos.Utilities.PrintJobWrapper(currentPrintJob.JobId,
                currentPrintJob.JobName,
                currentPrintJob.Owner,
                currentPrintJob.DurationSeconds,
                (PrintJobStatus)currentPrintJob.Status,
                currentPrintJob.PercentComplete,
                currentPrintJob.StartTime,
                currentPrintJob.EndTime,
                currentPrintJob.TimeRemaining,
                currentPrintJob.CurrentSliceId,
                currentPrintJob.LastPrintedTravelId);
        }

        /// <summary>
        /// Each alert becomes a Services.Errors.Error with its timestamp converted to local time. A
        /// null field gives null, while an empty one gives an empty array.
        /// </summary>
        public static IAlert[] BuildAlerts(RepeatedField<Alert> alerts)
        {
            if (alerts == null)
                return null;

            IList<IAlert> alarmList = new List<IAlert>();

            foreach (var alert in alerts)
            {
                alarmList.Add(new Services.Errors.Error {
                    Code = alert.Code,
                    Description = alert.Description,
                    DateAndTime = BuildDateTime(alert.DateTime),
                    ErrorPopupable = alert.ErrorPopupable
                });
            }

            return alarmList.ToArray();
        }

        /// <summary>
        /// Concatenates the four typed property groups in the order integer, double, boolean,
        /// string. Each entry's name, description and units come from its PropertyBase, which must
        /// be set because it is dereferenced directly; units are cast by value to Services.Units
        /// and doubles are narrowed to float.
        /// </summary>
        public static ICoreValue[] BuildProperties(PropertyMessage propertyMessage)
        {
            if (propertyMessage == null)
                return null;

            IList<ICoreValue> properties = new List<ICoreValue>();

            if (propertyMessage.IntegerProperties != null)
            {
                foreach (var property in propertyMessage.IntegerProperties)
                {
                    properties.Add(new IntegerCoreValue(property.PropertyBase.Name, property.PropertyBase.Description, (Services.Units)property.PropertyBase.Units, property.Value));
                }
            }
            if (propertyMessage.DoubleProperties != null)
            {
                foreach (var property in propertyMessage.DoubleProperties)
                {
                    properties.Add(new FloatCoreValue(property.PropertyBase.Name, property.PropertyBase.Description, (Services.Units)property.PropertyBase.Units, (float)property.Value));
                }
            }
            if (propertyMessage.BooleanProperties != null)
            {
                foreach (var property in propertyMessage.BooleanProperties)
                {
                    properties.Add(new BooleanCoreValue(property.PropertyBase.Name, property.PropertyBase.Description, (Services.Units)property.PropertyBase.Units, property.Value));
                }
            }
            if (propertyMessage.StringProperties != null)
            {
                foreach (var property in propertyMessage.StringProperties)
                {
                    properties.Add(new StringCoreValue(property.PropertyBase.Name, property.PropertyBase.Description, (Services.Units)property.PropertyBase.Units, property.Value));
                }
            }

            return properties.ToArray();
        }

        #endregion Status Response

        #region Parameters

        #region Parameter

        /// <summary>
        /// Reads the message's oneof case and builds the matching parameter type. A message with no
        /// parameter set falls through the switch and yields null, as does a null message.
        /// </summary>
        public static IParameter BuildParameter(ParameterMessage parameterMessage)
        {
            if (parameterMessage is null)
                return null;

            IParameter parameter = null;
            switch (parameterMessage.ParameterCase)
            {
                case ParameterMessage.ParameterOneofCase.IntegerParameter:
                    GalleNo.IntegerParameter integerParameter = parameterMessage.IntegerParameter;
                    // The constructor arguments are positional: ID, description, category,
                    // sub-category, units, firmware name, status path, access rights,
                    // factory-update flag and local-time date, then min, max, default and value,
                    // then the copy and backup flags. All enum fields are cast by number, so the
                    // wire numbering must match the DataAccess enums.
                    parameter = new DataAccess.Parameters.IntegerParameter((ParameterIDs)integerParameter.ParameterBase.ParameterType
                                                        , integerParameter.ParameterBase.Description
                                                        , (Category)integerParameter.ParameterBase.Category
                                                        , (SubCategory)integerParameter.ParameterBase.SubCategory
                                                        , (Units)integerParameter.ParameterBase.Units
                                                        , integerParameter.ParameterBase.FwName
                                                        , integerParameter.ParameterBase.StatusPath
                                                        , (AccessRights)integerParameter.ParameterBase.AccessRights
                                                        , integerParameter.ParameterBase.FactoryUpdate
                                                        , BuildDateTime(integerParameter.ParameterBase.DateTime)
                                                        , integerParameter.Min
                                                        , integerParameter.Max
                                                        , integerParameter.Default
                                                        , integerParameter.Value
                                                        , integerParameter.ParameterBase.DoCopy
                                                        , integerParameter.ParameterBase.BackupToHasp);
                    break;

                case ParameterMessage.ParameterOneofCase.DoubleParameter:
                    DoubleParameter floatParameter = parameterMessage.DoubleParameter;
                    // Same layout as the integer case, with min, max, default and value each
                    // narrowed from double to float; for example a max of 100.000000001 becomes
                    // 100f.
                    parameter = new DataAccess.Parameters.FloatParameter((ParameterIDs)floatParameter.ParameterBase.ParameterType
                                                    , floatParameter.ParameterBase.Description
                                                    , (Category)floatParameter.ParameterBase.Category
                                                    , (SubCategory)floatParameter.ParameterBase.SubCategory
                                                    , (Units)floatParameter.ParameterBase.Units
                                                    , floatParameter.ParameterBase.FwName
                                                    , floatParameter.ParameterBase.StatusPath
                                                    , (AccessRights)floatParameter.ParameterBase.AccessRights
                                                    , floatParameter.ParameterBase.FactoryUpdate
                                                    , BuildDateTime(floatParameter.ParameterBase.DateTime)
                                                    , (float)floatParameter.Min
                                                    , (float)floatParameter.Max
                                                    , (float)floatParameter.Default
                                                    , (float)floatParameter.Value
                                                    , floatParameter.ParameterBase.DoCopy
                                                    , floatParameter.ParameterBase.BackupToHasp);
                    break;

                case ParameterMessage.ParameterOneofCase.BooleanParameter:
                    GalleNo.BooleanParameter booleanParameter = parameterMessage.BooleanParameter;
                    // Boolean parameters have no range, so only default and value sit between the
                    // date and the copy and backup flags.
                    parameter = new DataAccess.Parameters.BooleanParameter((ParameterIDs)booleanParameter.ParameterBase.ParameterType
                                                    , booleanParameter.ParameterBase.Description
                                                    , (Category)booleanParameter.ParameterBase.Category
                                                    , (SubCategory)booleanParameter.ParameterBase.SubCategory
                                                    , (Units)booleanParameter.ParameterBase.Units
                                                    , booleanParameter.ParameterBase.FwName
                                                    , booleanParameter.ParameterBase.StatusPath
                                                    , (AccessRights)booleanParameter.ParameterBase.AccessRights
                                                    , booleanParameter.ParameterBase.FactoryUpdate
                                                    , BuildDateTime(booleanParameter.ParameterBase.DateTime)
                                                    , booleanParameter.Default
                                                    , booleanParameter.Value
                                                    , booleanParameter.ParameterBase.DoCopy
                                                    , booleanParameter.ParameterBase.BackupToHasp);
                    break;

                case ParameterMessage.ParameterOneofCase.StringParameter:
                    GalleNo.StringParameter stringParameter = parameterMessage.StringParameter;
                    // Like the boolean case, string parameters carry only default and value, with
                    // no min or max.
                    parameter = new DataAccess.Parameters.StringParameter((ParameterIDs)stringParameter.ParameterBase.ParameterType
                                                    , stringParameter.ParameterBase.Description
                                                    , (Category)stringParameter.ParameterBase.Category
                                                    , (SubCategory)stringParameter.ParameterBase.SubCategory
                                                    , (Units)stringParameter.ParameterBase.Units
                                                    , stringParameter.ParameterBase.FwName
                                                    , stringParameter.ParameterBase.StatusPath
                                                    , (AccessRights)stringParameter.ParameterBase.AccessRights
                                                    , stringParameter.ParameterBase.FactoryUpdate
                                                    , BuildDateTime(stringParameter.ParameterBase.DateTime)
                                                    , stringParameter.Default
                                                    , stringParameter.Value
                                                    , stringParameter.ParameterBase.DoCopy
                                                    , stringParameter.ParameterBase.BackupToHasp);
                    break;
            }

            return parameter;
        }

        /// <summary>
        /// Returns the raw value of whichever oneof member is set, boxed as object, so the caller
        /// must know or test its runtime type. Unlike BuildParameter, the double member is returned
        /// as a double and not narrowed to float. A message with no member set yields null.
        /// </summary>
        public static object BuildValue(ParameterValueMessage parameterValueMessage)
        {
            if (parameterValueMessage is null)
                return null;

            object parameter = null;
            
            switch (parameterValueMessage.ParameterValueCase)
            {
                case ParameterValueMessage.ParameterValueOneofCase.IntegerParameterValue:
                    parameter = parameterValueMessage.IntegerParameterValue.Value;
                    break;

                case ParameterValueMessage.ParameterValueOneofCase.DoubleParameterValue:
                    parameter = parameterValueMessage.DoubleParameterValue.Value;
                    break;

                case ParameterValueMessage.ParameterValueOneofCase.BooleanParameterValue:
                    parameter = parameterValueMessage.BooleanParameterValue.Value;
                    break;

                case ParameterValueMessage.ParameterValueOneofCase.StringParameterValue:
                    parameter = parameterValueMessage.StringParameterValue.Value;
                    break;
            }

            return parameter;
        }

        /// <summary>
        /// Builds every parameter in the message, grouped by type in the order integer, double,
        /// boolean, string. The field mapping repeats the one in BuildParameter, so a change to a
        /// parameter constructor has to be made in both methods.
        /// </summary>
        public static IParameter[] BuildParameters(ParametersMessage parametersMessage)
        {
            if (parametersMessage == null)
                return null;

            IList<IParameter> parameters = new List<IParameter>();

            if (parametersMessage.IntegerParameters != null)
            {
                foreach (var param in parametersMessage.IntegerParameters)
                {
                    parameters.Add(new DataAccess.Parameters.IntegerParameter((ParameterIDs)param.ParameterBase.ParameterType
                                                    , param.ParameterBase.Description
                                                    , (Category)param.ParameterBase.Category
                                                    , (SubCategory)param.ParameterBase.SubCategory
                                                    , (Units)param.ParameterBase.Units
                                                    , param.ParameterBase.FwName
                                                    , param.ParameterBase.StatusPath
                                                    , (AccessRights)param.ParameterBase.AccessRights
                                                    , param.ParameterBase.FactoryUpdate
                                                    , BuildDateTime(param.ParameterBase.DateTime)
                                                    , param.Min
                                                    , param.Max
                                                    , param.Default
                                                    , param.Value
                                                    , param.ParameterBase.DoCopy
                                                    , param.ParameterBase.BackupToHasp));
                }
            }

            if (parametersMessage.DoubleParameters != null)
            {
                foreach (var param in parametersMessage.DoubleParameters)
                {
                    parameters.Add(new DataAccess.Parameters.FloatParameter((ParameterIDs)param.ParameterBase.ParameterType
                                                    , param.ParameterBase.Description
                                                    , (Category)param.ParameterBase.Category
                                                    , (SubCategory)param.ParameterBase.SubCategory
                                                    , (Units)param.ParameterBase.Units
                                                    , param.ParameterBase.FwName
                                                    , param.ParameterBase.StatusPath
                                                    , (AccessRights)param.ParameterBase.AccessRights
                                                    , param.ParameterBase.FactoryUpdate
                                                    , BuildDateTime(param.ParameterBase.DateTime)
                                                    , (float)param.Min
                                                    , (float)param.Max
                                                    , (float)param.Default
                                                    , (float)param.Value
                                                    , param.ParameterBase.DoCopy
                                                    , param.ParameterBase.BackupToHasp));
                }
            }

            if (parametersMessage.BooleanParameters != null)
            {
                foreach (var param in parametersMessage.BooleanParameters)
                {
                    parameters.Add(new DataAccess.Parameters.BooleanParameter((ParameterIDs)param.ParameterBase.ParameterType
                                                    , param.ParameterBase.Description
                                                    , (Category)param.ParameterBase.Category
                                                    , (SubCategory)param.ParameterBase.SubCategory
                                                    , (Units)param.ParameterBase.Units
                                                    , param.ParameterBase.FwName
                                                    , param.ParameterBase.StatusPath
                                                    , (AccessRights)param.ParameterBase.AccessRights
                                                    , param.ParameterBase.FactoryUpdate
                                                    , BuildDateTime(param.ParameterBase.DateTime)
                                                    , param.Default
                                                    , param.Value
                                                    , param.ParameterBase.DoCopy
                                                    , param.ParameterBase.BackupToHasp));
                }
            }

            if (parametersMessage.StringParameters != null)
            {
                foreach (var param in parametersMessage.StringParameters)
                {
                    parameters.Add(new DataAccess.Parameters.StringParameter((ParameterIDs)param.ParameterBase.ParameterType
                                                    , param.ParameterBase.Description
                                                    , (Category)param.ParameterBase.Category
                                                    , (SubCategory)param.ParameterBase.SubCategory
                                                    , (Units)param.ParameterBase.Units
                                                    , param.ParameterBase.FwName
                                                    , param.ParameterBase.StatusPath
                                                    , (AccessRights)param.ParameterBase.AccessRights
                                                    , param.ParameterBase.FactoryUpdate
                                                    , BuildDateTime(param.ParameterBase.DateTime)
                                                    , param.Default
                                                    , param.Value
                                                    , param.ParameterBase.DoCopy
                                                    , param.ParameterBase.BackupToHasp));
                }
            }

            return parameters.ToArray();
        }

        #endregion Parameter

        #region SCP Data

        /// <summary>
        /// Extension method that always returns a ServiceControlData: a null message gives a
        /// default-constructed object. Each nested group is built by its own builder, and those
        /// return null for an absent sub-message, so unreported groups stay null on the result.
        /// </summary>
        public static IServiceControlData BuildServiceControlData(this GalleNo.ServiceControlData serviceControlDataMessage)
        {
            Services.ServiceControlData serviceControlData = new Services.ServiceControlData();
            if (serviceControlDataMessage == null)
                return serviceControlData;

            // The R, Z, UV and service-station axes share the linear-axis builder, while theta and
            // roller go through the rotational-axis builder, which carries a speed instead of
            // position and limits.
            serviceControlData.RAxis = BuildLinearAxisData(serviceControlDataMessage.RAxis);
            serviceControlData.ZAxis = BuildLinearAxisData(serviceControlDataMessage.ZAxis);
            serviceControlData.UvAxis = BuildLinearAxisData(serviceControlDataMessage.UvAxis);
            serviceControlData.ServiceStationAxis = BuildLinearAxisData(serviceControlDataMessage.ServiceStationAxis);
            serviceControlData.ThetaAxis = BuildRotationalAxisData(serviceControlDataMessage.ThetaAxis);
            serviceControlData.RollerAxis = BuildRotationalAxisData(serviceControlDataMessage.RollerAxis);
            serviceControlData.MainUv = BuildManUvLampData(serviceControlDataMessage.MainUv);
            serviceControlData.SsLed = serviceControlDataMessage.SsLed;
            serviceControlData.Doors = BuildDoorData(serviceControlDataMessage.Doors);
            serviceControlData.WasteCuring = BuildWasteCuring(serviceControlDataMessage.WasteCuring);
            serviceControlData.Environment = BuildEnvironment(serviceControlDataMessage.Environment);
            serviceControlData.PressVac = BuildPressVacData(serviceControlDataMessage.PressVac);

            // The wire field names differ from the target names here: RgbStrips fills RgbLedStrips
            // and WastePumps fills WetWastePumps.
            serviceControlData.PrintBlock = BuildPrintBlockData(serviceControlDataMessage.PrintBlock);
            serviceControlData.Fans = BuildFanData(serviceControlDataMessage.Fans);
            serviceControlData.RgbLedStrips = BuildRgbLedStripsData(serviceControlDataMessage.RgbStrips);
            serviceControlData.WetWastePumps = BuildWetWastePumpsData(serviceControlDataMessage.WastePumps);
            serviceControlData.MaterialsPumpsStatuses = BuildMaterialsPumpsStatuses(serviceControlDataMessage.MaterialsPumpsStatuses);
            
            return serviceControlData;
        }

        #region MaterialPumpStatus
        /// <summary>
        /// Returns null, not an empty list, for a null field; otherwise one status per entry with
        /// cartridge and pump speed copied.
        /// </summary>
        public static IList<IMaterialPumpStatus> BuildMaterialsPumpsStatuses(RepeatedField<MaterialPumpStatusData> materialsPumpsStatuses)
        {
            if (materialsPumpsStatuses == null)
                return null;

            var list = new List<IMaterialPumpStatus>();
            foreach (var status in materialsPumpsStatuses)
            {
                list.Add(new MaterialPumpStatus
                {
                    Cartridge = status.Cartridge,
                    PumpSpeed = status.PumpSpeed,
                });
            }

            return list;
        }
        #endregion MaterialPumpStatus

        #region WetWastePump

        /// <summary>
        /// The four roller and service-station pump statuses are copied as they are; a missing
        /// message gives null.
        /// </summary>
        public static IWetWastePumpsData BuildWetWastePumpsData(WastePumpsData wastePumps)
        {
            if (wastePumps == null)
                return null;

            return new WetWastePumpsData
            {
                RollerPumpInnerStatus = wastePumps.RollerPumpInnerStatus,
                RollerPumpMiddleStatus = wastePumps.RollerPumpMiddleStatus,
                RollerPumpOuterStatus = wastePumps.RollerPumpOuterStatus,
                ServiceStationPumpStatus = wastePumps.ServiceStationPumpStatus,
            };
        }
        #endregion WetWastePump

        #region RGB Led Strips

        /// <summary>
        /// Only the combined Rgb value is carried, cast to uint; a missing field gives null.
        /// </summary>
        public static IList<IRgbLedStripData> BuildRgbLedStripsData(RepeatedField<GalleNo.RgbLedStripData> rgbStrips)
        {
            if (rgbStrips == null)
                return null;

            var list = new List<IRgbLedStripData>();
            foreach (var rgb in rgbStrips)
            {
                list.Add(new Services.RgbLedStripData {
                    RgbValue = (uint)rgb.Rgb,
                });
            }

            return list;
        }

        #endregion RGB Led Strips

        #region Fans
        /// <summary>
        /// Copies duty cycle, speed, zone and the lower and upper speed limits for each fan in
        /// message order; a null field gives null.
        /// </summary>
        public static IList<IFanData> BuildFanData(RepeatedField<GalleNo.FanData> fans)
        {
            if (fans == null)
                return null;

            var list = new List<IFanData>();
            foreach (var fan in fans)
            {
                list.Add(new Services.FanData
                {
                    DutyCycle = fan.DutyCycle,
                    Rpm = fan.Rpm,
                    Zone = fan.Zone,
                    LowerRpmLimit = fan.LowerRpmLimit,
                    UpperRpmLimit = fan.UpperRpmLimit,
                });
            }

            return list;
        }
        #endregion Fans

        #region PrintBlock

        /// <summary>
        /// Each repeated field is copied into a new List with ToList, so the result does not share
        /// storage with the message. The two single temperatures are narrowed from double to float.
        /// </summary>
        public static IPrintBlockData BuildPrintBlockData(GalleNo.PrintBlockData printBlock)
        {
            if (printBlock == null)
                return null;

            return new Services.PrintBlockData
            {
                LevelSenseThermistorCounts = printBlock.LevelSenseThermistorCounts.ToList(),
                LevelSenseThermistorThreshold = printBlock.LevelSenseThermistorThreshold.ToList(),
                LevelSenseThermistorIsFull = printBlock.LevelSenseThermistorIsFull.ToList(),
                BlockHeaterTempsDegC = printBlock.BlockHeaterTempsDegC.ToList(),
                PrintheadHeaterTempsDegC = printBlock.PrintheadHeaterTempsDegC.ToList(),
                PreheaterTempDegC = (float)printBlock.PreheaterTempDegC,
                PumpSpeedsSps = printBlock.PumpSpeedsSps.ToList(),
                LevelSenseMinBlockTempDegC = (float)printBlock.LevelSenseMinBlockTempDegC,
            };
        }
        #endregion PrintBlock

        #region PressVac
        /// <summary>
        /// Readings and the setpoint are narrowed to float and ValveStatus is cast to uint; a
        /// missing message gives null.
        /// </summary>
        public static IPressvacData BuildPressVacData(PressVacData pressVac)
        {
            if (pressVac == null)
                return null;

            return new PressvacData
            {
                Enabled = pressVac.Enabled,
                VacuumReadingInH2O = (float)pressVac.VacuumReadingInH2O,
                PressureReadingPsi = (float)pressVac.PressureReadingPsi,
                SetpointInH2O = (float)pressVac.SetpointInH2O,
                ValveStatus = (uint)pressVac.ValveStatus,
                PumpRps = (float)pressVac.PumpRps,
            };
        }
        #endregion PressVac

        #region Environment
        /// <summary>
        /// Both chamber temperatures are narrowed to float; a missing message gives null.
        /// </summary>
        public static IEnvironmentData BuildEnvironment(GalleNo.EnvironmentData environment)
        {
            if (environment == null)
                return null;
            
            return new Services.EnvironmentData
            {
                UpperChamberDegC = (float)environment.UpperChamberDegC,
                BuildChamberDegC = (float)environment.BuildChamberDegC,
            };
        }
        #endregion Environment

        #region WasteCuring
        /// <summary>
        /// Copies presence, the two reference readings, the current reading, the percentage and
        /// both duty values without conversion; a missing message gives null.
        /// </summary>
        public static IWasteCuringData BuildWasteCuring(GalleNo.WasteCuringData wasteCuring)
        {
            if (wasteCuring == null)
                return null;
            
            return new Services.WasteCuringData
            {
                Present = wasteCuring.Present,
                LevelTopReferenceReading = wasteCuring.LevelTopReferenceReading,
                LevelBottomReferenceReading = wasteCuring.LevelBottomReferenceReading,
                LevelReading = wasteCuring.LevelReading,
                LevelPercent = wasteCuring.LevelPercent,
                SideDuty = wasteCuring.SideDuty,
                TopDuty = wasteCuring.TopDuty,
            };
        }
        #endregion WasteCuring

        #region Doors
        /// <summary>
        /// The DoorsOpen list is copied with ToList into the Doors property, so the result holds
        /// its own list.
        /// </summary>
        public static IDoorData BuildDoorData(GalleNo.DoorData doors)
        {
            if (doors == null)
                return null;

            return new Services.DoorData()
            {
                LockPowered = doors.LockPowered,
                LockActive = doors.LockActive,
                Doors = doors.DoorsOpen.ToList()
            };
        }

        /// <summary>
        /// Reads the same DoorData message as BuildDoorData but produces an ISafety object, giving
        /// two target types from one source with identical field mapping.
        /// </summary>
        public static ISafety BuildSafetyData(GalleNo.DoorData safety)
        {
            if (safety == null)
                return null;

            return new Safety()
            {
                LockPowered = safety.LockPowered,
                LockActive = safety.LockActive,
                Doors = safety.DoorsOpen.ToList()
            };
        }
        #endregion Doors

        #region MainUv
        /// <summary>
        /// Copies the ready flag and intensity percentage; a missing message gives null.
        /// </summary>
        public static IMainUvLampData BuildManUvLampData(UvData mainUv)
        {
            if (mainUv == null)
                return null;

            return new MainUvLampData
            {
                Ready = mainUv.Ready,
                IntensityPercent = mainUv.IntensityPercent,
            };
        }
        #endregion MainUv

        #region Axis
        /// <summary>
        /// Position and both limits are narrowed from double to float; for example a position of
        /// 12.3456789012 is stored as about 12.345679.
        /// </summary>
        public static ILinearAxisData BuildLinearAxisData(GalleNo.LinearAxisData linearAxisData)
        {
            if (linearAxisData == null)
                return null;

            return new Services.LinearAxisData
            {
                Moving = linearAxisData.Moving,
                Enabled = linearAxisData.Enabled,
                Homed = linearAxisData.Homed,
                CurrentPosition = (float)linearAxisData.CurrentPosition,
                InRange = linearAxisData.InRange,
                LimitMin = (float)linearAxisData.LimitMin,
                LimitMax = (float)linearAxisData.LimitMax,
            };
        }

        /// <summary>
        /// Rotational axes carry only motion, enable and speed, with speed narrowed to float.
        /// </summary>
        public static IRotationalAxisData BuildRotationalAxisData(GalleNo.RotationalAxisData rotationalAxisData)
        {
            if (rotationalAxisData == null)
                return null;

            return new Services.RotationalAxisData
            {
                Moving = rotationalAxisData.Moving,
                Enabled = rotationalAxisData.Enabled,
                RotationSpeed = (float)rotationalAxisData.RotationSpeed,
            };
        }
        #endregion Axis

        #region Waste Container Information
        /// <summary>
        /// Extension method that passes the waste fields to the WetWasteInfoModel constructor
        /// positionally, so the argument order must match that constructor.
        /// </summary>
        public static IWetWasteInfo BuildWasteInfo(this WasteInfo wasteInfo)
        {
            if (wasteInfo == null)
                return null;
            return new WetWasteInfoModel(
                                    wasteInfo.WasteWeightInPercent,
                                    wasteInfo.WasteInPlace,
                                    wasteInfo.WasteAlmostFull,
                                    wasteInfo.WasteFull,
                                    wasteInfo.LoadCellAtoD,
                                    wasteInfo.WasteWeight,
                                    wasteInfo.RollerPumpStatus,
                                    wasteInfo.ServiceStationPumpStatus,
                                    wasteInfo.WasteLoadCellDisconnected);
        }

        #endregion Waste Container Information

        #endregion Scp Data

        #endregion Parameters

        #region UI values
        #region Materials
        /// <summary>
        /// Converts MaterialsArray providing a list of Materials from type IMaterial to an array of IMaterial per cartridge.
        /// </summary>
        /// <param name="materialsArrayMessage">MaterialsArray Message having list of IMaterial</param>
        /// <returns>Array of IMaterial</returns>
        public static IMaterial[] BuildMaterialsArray(MaterialsArrayMessage materialsArrayMessage)
        {
            // A null message or null message list gives null instead of an empty array.
            if (materialsArrayMessage == null || materialsArrayMessage.MaterialMessages == null)
                return null;

            // The count skips the same messages as the loop below, those that are null or whose
            // CartridgeInfo is null.
            int numberOfCartridges = 
                materialsArrayMessage.MaterialMessages.Where(material => material != null && material.CartridgeInfo != null).Select(material => material.CartridgeInfo.Cartridge).Distinct().Count();
            // The array length is the number of distinct cartridge indices, so the indices are
            // expected to run from 0 with no gaps; cartridges 0, 1 and 2 give a three-slot array.
            // Indices 0 and 2 alone would give two slots, and index 2 would then fall outside the
            // array and throw IndexOutOfRangeException.
            var materialsArray = new IMaterial[numberOfCartridges];

            foreach (MaterialMessage materialMessage in materialsArrayMessage.MaterialMessages)
            {
                if (materialMessage == null || materialMessage.CartridgeInfo == null)
                    continue;

                // Each material lands in the slot named by its own cartridge index, so message
                // order does not matter; a second message for the same cartridge overwrites the
                // first.
                materialsArray[materialMessage.CartridgeInfo.Cartridge] = BuildMaterial(materialMessage);
            }

            return materialsArray;
        }

        /// <summary>
        /// Converts Material providing an IMaterial from type MaterialMessage.
        /// </summary>
        /// <param name="materialMessage">MaterialMessage</param>
        /// <returns>IMaterial</returns>
        public static IMaterial BuildMaterial(MaterialMessage materialMessage)
        {
            // Returns null when the cartridge information is missing, matching the messages
            // BuildMaterialsArray skips.
            if (materialMessage == null || materialMessage.CartridgeInfo == null)
                return null;

            // The wire Cartridge number becomes CartridgeIndex, the expiration timestamp is
            // converted to local time, and AuthenticationStatus is cast by value. CureFactor is
            // the only value placed in the MaterialConfiguration.
            return new Material(
                new CartridgeInfo
                {
                    CartridgeIndex = materialMessage.CartridgeInfo.Cartridge,
                    Active = materialMessage.CartridgeInfo.Active,
                    Present = materialMessage.CartridgeInfo.Present,
                    Enabled = materialMessage.CartridgeInfo.Enabled,
                    LicenseName = materialMessage.CartridgeInfo.LicenseName,
                    Id = materialMessage.CartridgeInfo.Id,
                    SerialNumber = materialMessage.CartridgeInfo.SerialNumber,
                    ExpirationDate = BuildDateTime(materialMessage.CartridgeInfo.ExpirationDate),
                    BatchNumber = materialMessage.CartridgeInfo.BatchNumber,

                    LoadCellAtoD = materialMessage.CartridgeInfo.LoadCellAtoD,
                    WeightCounterMg = materialMessage.CartridgeInfo.WeightCounterMg,
                    CalculatedWeightMg = materialMessage.CartridgeInfo.CalculatedWeightMg,
                    NetWeightMg = materialMessage.CartridgeInfo.NetWeightMg,
                    InitialWeightMg = materialMessage.CartridgeInfo.InitialWeightMg,
                    LeftoverWeightMg = materialMessage.CartridgeInfo.LeftoverWeightMg,
                    SelfWeightMg = materialMessage.CartridgeInfo.SelfWeightMg,
                    ExtraWeightMg = materialMessage.CartridgeInfo.ExtraWeightMg,
                    ExpectedMaterial = materialMessage.CartridgeInfo.ExpectedMaterial,
                    AuthenticationStatus = (GmAuthenticationStatus)materialMessage.CartridgeInfo.AuthenticationStatus
                },
                new MaterialConfiguration()
                {
                    CureFactor = materialMessage.CureFactor
                });
        }
        #endregion Materials

        #region Gm Cartridge Info

        /// <summary>
        /// Returns null, not an empty array, for a null message, a null list or a list with no
        /// entries.
        /// </summary>
        public static ICartridgeGmInfo[] BuildCartridgeGmInfoArray(CartridgeGmInfoArrayMessage gmCartridgesArrayMessage)
        {
            if (gmCartridgesArrayMessage == null || gmCartridgesArrayMessage.GmCartridgeMessages == null)
                return null;

            var gmCartridgeMessagesList = gmCartridgesArrayMessage.GmCartridgeMessages.ToList();
            if (gmCartridgeMessagesList == null || gmCartridgeMessagesList.Count == 0)
                return null;

            // Sized by distinct cartridge numbers, so as with BuildMaterialsArray the numbers must
            // run from 0 with no gaps; for example cartridges 0 and 1 give a two-slot array.
            int numberOfCartridges =
                    gmCartridgeMessagesList.Select(c => c.Cartridge).Distinct().Count();
            var gmCartridgeInfoArray = new CartridgeGmInfo[numberOfCartridges];

            foreach (var gmCartridge in gmCartridgesArrayMessage.GmCartridgeMessages)
            {
                // A fresh object is stored for each message, so a repeated cartridge number
                // replaces the earlier entry instead of merging into it.
                gmCartridgeInfoArray[gmCartridge.Cartridge] = new CartridgeGmInfo();

                CopyCartridgeGmInfoFromMessage(gmCartridge, gmCartridgeInfoArray[gmCartridge.Cartridge]);
            }

            return gmCartridgeInfoArray;
        }

        /// <summary>
        /// Writes into an object the caller already holds, so the same method can refresh an
        /// existing cartridge entry. Either argument being null makes it do nothing.
        /// </summary>
        public static void CopyCartridgeGmInfoFromMessage(CartridgeGmInfoMessage gmCartridgeMessage, ICartridgeGmInfo cartridgeGmInfo)
        {
            if (gmCartridgeMessage == null || cartridgeGmInfo == null)
                return;

            // AuthenticationStatus is cast by number and the expiration date is converted to local
            // time; the remaining fields are copied as they are.
            cartridgeGmInfo.AuthenticationStatus = (GmAuthenticationStatus)gmCartridgeMessage.AuthenticationStatus;
            cartridgeGmInfo.MaterialId = gmCartridgeMessage.MaterialId;
            cartridgeGmInfo.BatchNumber = gmCartridgeMessage.BatchNumber;
            cartridgeGmInfo.SerialNumber = gmCartridgeMessage.SerialNumber;
            cartridgeGmInfo.ExpirationDate = BuildDateTime(gmCartridgeMessage.ExpirationDate);
            cartridgeGmInfo.InitialWeight = gmCartridgeMessage.InitialWeight;
            cartridgeGmInfo.ExtraWeight = gmCartridgeMessage.ExtraWeight;
            cartridgeGmInfo.LeftoverWeight = gmCartridgeMessage.LeftoverWeight;
            cartridgeGmInfo.SelfWeight = gmCartridgeMessage.SelfWeight;
            cartridgeGmInfo.WeightCounter = gmCartridgeMessage.WeightCounter;
            cartridgeGmInfo.IsEmpty = gmCartridgeMessage.IsEmpty;
        }

        #endregion Gm Cartridge Info

        #region Simlulation

        /// <summary>
        /// Same shape as BuildCartridgeGmInfoArray: null or empty input gives null, the array is
        /// sized by distinct cartridge numbers and indexed by them, and duplicates replace earlier
        /// entries.
        /// </summary>
        public static FwCartridge[] BuildFwCartridgesArray(SimulatedFwCartridgesArrayMessage simulatedFwCartridgesArrayMessage)
        {
            if (simulatedFwCartridgesArrayMessage == null || simulatedFwCartridgesArrayMessage.SimulatedFwCartridgeMessages == null)
                return null;

            var simulatedFwCartridgeMessagesList = simulatedFwCartridgesArrayMessage.SimulatedFwCartridgeMessages.ToList();
            if (simulatedFwCartridgeMessagesList == null || simulatedFwCartridgeMessagesList.Count == 0)
                return null;

            int numberOfCartridges =
                    simulatedFwCartridgeMessagesList.Select(c => c.Cartridge).Distinct().Count();
            var fwCartridgeArray = new FwCartridge[numberOfCartridges];

            foreach (var fwCartridge in simulatedFwCartridgesArrayMessage.SimulatedFwCartridgeMessages)
            {
                fwCartridgeArray[fwCartridge.Cartridge] = new FwCartridge();

                CopyFwCartridgeFromMessage(fwCartridge, fwCartridgeArray[fwCartridge.Cartridge]);
            }

            return fwCartridgeArray;
        }

        /// <summary>
        /// Fills a caller-supplied cartridge in place and does nothing if either argument is null.
        /// </summary>
        public static void CopyFwCartridgeFromMessage(SimulatedFwCartridgeMessage simulatedFwCartridgeMessage, FwCartridge fwCartridge)
        {
            if (simulatedFwCartridgeMessage == null || fwCartridge == null)
                return;

            // The message's Cartridge number is stored as the cartridge's Channel.
            fwCartridge.Channel = simulatedFwCartridgeMessage.Cartridge;
            fwCartridge.InPlace = simulatedFwCartridgeMessage.InPlace;
            fwCartridge.Active = simulatedFwCartridgeMessage.Active;
            fwCartridge.LoadCellAtoD = simulatedFwCartridgeMessage.LoadCellAtoD;
        }

        #endregion Simulation

        #region Lists
        /// <summary>
        /// Unlike most builders here, a null message gives an empty list rather than null, so
        /// callers can enumerate the result directly.
        /// </summary>
        public static IList<DoorConfiguration> BuildDoorConfigurationsList(DoorConfigurationArrayMessage doorConfigurationArrayMessage)
        {
            var doorConfigurationsList = new List<DoorConfiguration>();

            if (doorConfigurationArrayMessage == null)
                return doorConfigurationsList;

            foreach (var doorConfigurationMessage in doorConfigurationArrayMessage.DoorConfigurationMessages)
            {
                doorConfigurationsList.Add(new DoorConfiguration
                {
                    Index = doorConfigurationMessage.Index,
                    Name = doorConfigurationMessage.Name,
                    Enabled = doorConfigurationMessage.Enabled,
                });
            }

            return doorConfigurationsList;
        }

        /// <summary>
        /// Like the door list, a null message gives an empty list; only index and name are copied.
        /// </summary>
        public static IList<FanConfiguration> BuildFanConfigurationsList(FanConfigurationArrayMessage fanConfigurationArrayMessage)
        {
            var fanConfigurationsList = new List<FanConfiguration>();

            if (fanConfigurationArrayMessage == null)
                return fanConfigurationsList;

            foreach (var fanConfigurationMessage in fanConfigurationArrayMessage.FanConfigurationMessages)
            {
                fanConfigurationsList.Add(new FanConfiguration
                {
                    Index = fanConfigurationMessage.Index,
                    Name = fanConfigurationMessage.Name,
                });
            }

            return fanConfigurationsList;
        }
        #endregion Lists

        #region Modes & Materials
        #region MaterialData
        /// <summary>
        /// Null message or list gives null; otherwise each entry goes through BuildMaterialData in
        /// message order.
        /// </summary>
        public static IMaterialData[] BuildMaterialDataArray(MaterialDataArrayMessage materialDataArrayMessage)
        {
            if (materialDataArrayMessage == null || materialDataArrayMessage.MaterialDataMessages == null)
                return null;

            IList<IMaterialData> list = new List<IMaterialData>();
            foreach (var material in materialDataArrayMessage.MaterialDataMessages)
            {
                list.Add(BuildMaterialData(material));
            }

            return list.ToArray();
        }

        /// <summary>
        /// A one-to-one copy of every material field; UsageGroup is the only value converted, cast
        /// to uint.
        /// </summary>
        public static IMaterialData BuildMaterialData(MaterialDataMessage materialData)
        {
            if (materialData == null)
                return null;

            return new Services.Models.MaterialData
            {
                UserFriendlyName = materialData.UserFriendlyName,
                LicenseName = materialData.LicenseName,
                MaterialId = materialData.MaterialId,
                SupportGridPriority = materialData.SupportGridPriority,
                Family = materialData.Family,
                CureFactor = materialData.CureFactor,
                IsSupport = materialData.IsSupport,
                Density = materialData.Density,
                WetHowDensity = materialData.WetHowDensity,
                SchemaVersion = materialData.SchemaVersion,
                CartridgeLevelSenseMaterialSlope = materialData.CartridgeLevelSenseMaterialSlope,
                CartridgeLevelSenseMaterialOffset = materialData.CartridgeLevelSenseMaterialOffset,
                CartridgeEmptyThreshold = materialData.CartridgeEmptyThreshold,
                IsFlexMaterial = materialData.IsFlexMaterial,
                IsToughMaterial = materialData.IsToughMaterial,
                IsBioCompatible = materialData.IsBioCompatible,
                IsWssCarpet = materialData.IsWssCarpet,
                FilterCounterFactor = materialData.FilterCounterFactor,
                VppOffset = materialData.VppOffset,
                GelMatrixMRWMixRank = materialData.GelMatrixMRWMixRank,
                UsageGroup = (uint)materialData.UsageGroup,
                PartialMrwWeightGrIfHowNeeded = materialData.PartialMrwWeightGrIfHowNeeded,
            };
        }
        #endregion MaterialData
        #region ModeMaterialData
        /// <summary>
        /// Null message or list gives null; otherwise each entry goes through BuildModeMaterialData
        /// in order.
        /// </summary>
        public static IModeMaterialData[] BuildModeMaterialDataArray(ModeMaterialDataArrayMessage modeMaterialDataArrayMessage)
        {
            if (modeMaterialDataArrayMessage == null || modeMaterialDataArrayMessage.ModeMaterialDataMessages == null)
                return null;

            IList<IModeMaterialData> list = new List<IModeMaterialData>();
            foreach (var material in modeMaterialDataArrayMessage.ModeMaterialDataMessages)
            {
                list.Add(BuildModeMaterialData(material));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Apart from plain copies, this builder nests three others: print mode, material and
        /// waveform data, each null when its sub-message is absent. The maintenance interval goes
        /// through the Duration overload of BuildTimeSpan.
        /// </summary>
        public static IModeMaterialData BuildModeMaterialData(ModeMaterialDataMessage modeMaterialData)
        {
            if (modeMaterialData == null)
                return null;

            return new Services.Models.ModeMaterialData
            {
                // Static Data
                Id = modeMaterialData.Id,
                VppScaleFactor = modeMaterialData.VppScaleFactor,
                TargetDropWeightForHow = modeMaterialData.TargetDropWeightForHow,
                TargetDropWeightForWetHow = modeMaterialData.TargetDropWeightForWetHow,
                MaintSequenceName = modeMaterialData.MaintSequenceName,
                MaintSequenceInterval = BuildTimeSpan(modeMaterialData.MaintSequenceInterval),
                RollerSpeed = modeMaterialData.RollerSpeed,
                UvIntensityFactor = modeMaterialData.UvIntensityFactor,
                ModelCoolingFanDutyCycleFactor = modeMaterialData.ModelCoolingFanDutyCycleFactor,
                BuildChamberFanDutyCycleFactor = modeMaterialData.BuildChamberFanDutyCycleFactor,
                PrintblockMillidegC = modeMaterialData.PrintblockMillidegC,
                PrintheadChannelMillidegC = modeMaterialData.PrintheadChannelMillidegC,
            
                PrintModeData = BuildPrintModeData(modeMaterialData.PrintModeDataMessage),
                MaterialData = BuildMaterialData(modeMaterialData.MaterialDataMessage),
                WaveformData = BuildWaveformData(modeMaterialData.WaveformDataMessage),
            
                ModelFanDuty1Swath = modeMaterialData.ModelFanDuty1Swath,
                ModelFanDuty2Swath = modeMaterialData.ModelFanDuty2Swath,
                ModelFanDuty3Swath = modeMaterialData.ModelFanDuty3Swath,
                BuildMinFanDuty = modeMaterialData.BuildMinFanDuty,
                PWMCh0 = modeMaterialData.PWMCh0,
                PWMCh1 = modeMaterialData.PWMCh1,
                PWMCh2 = modeMaterialData.PWMCh2,
                PWMCh3 = modeMaterialData.PWMCh3,
                PWMCh4 = modeMaterialData.PWMCh4,
                PWMCh5 = modeMaterialData.PWMCh5,
            };
        }
        #endregion ModeMaterialData
        #endregion Modes & Materials

        #region Waveform
        /// <summary>
        /// Timing fields are copied without scaling, and the nested calibration data is built by
        /// BuildCalibrationData, so it is null when the sub-message is absent.
        /// </summary>
        public static IWaveformData BuildWaveformData(WaveformDataMessage waveformData)
        {
            if (waveformData == null)
                return null;

            return new Services.Models.WaveformData
            {
                Name = waveformData.Name,
                Delay1TenNs = waveformData.Delay1TenNs,
                Dwell1TenNs = waveformData.Dwell1TenNs,
                Fall1TenNs = waveformData.Fall1TenNs,
                Hin2TenNs = waveformData.Hin2TenNs,
                Min2TenNs = waveformData.Min2TenNs,
                NumPulses = waveformData.NumPulses,
                StatesDelayTenNs = waveformData.StatesDelayTenNs,
                Width2TenNs = waveformData.Width2TenNs,
                DropWeight = waveformData.DropWeight,
                CalibrationData = BuildCalibrationData(waveformData.CalibrationDataMessage)
            };
        }
        #endregion Waveform

        #region CalibrationData
        /// <summary>
        /// Both repeated arrays are copied with ToArray, so the calibration data owns its arrays.
        /// The wire field PrintHeadDropdWeightArr fills PrintheadDropWeightArr.
        /// </summary>
        public static ICalibrationData BuildCalibrationData(CalibrationValues calibrationDataMessage)
        {
            if (calibrationDataMessage == null)
                return null;

            return new Services.Models.CalibrationData
            {
                Name = calibrationDataMessage.Name,
                PrintHeadVppArr = calibrationDataMessage.PrintHeadVppArr.ToArray(),
                PrintheadDropWeightArr = calibrationDataMessage.PrintHeadDropdWeightArr.ToArray(),
            };
        }

        /// <summary>
        /// ToArray forces the LINQ projection to run at once, so every calibration entry is
        /// converted before the method returns; a null message gives null.
        /// </summary>
        public static ICalibrationData[] BuildCalibrationDataArray(CalibrationValueArray calibrationValueArrayMessage)
        {
            if (calibrationValueArrayMessage == null)
                return null;

            return calibrationValueArrayMessage.CalibrationValues
                                               .Select(calibrationValueMessage => BuildCalibrationData(calibrationValueMessage))
                                               .ToArray();
        }
        #endregion CalibrationData

        #region PrintModeData
        /// <summary>
        /// Copies the print mode's name, resolution, timing and the eight interlace vectors field
        /// by field; a missing message gives null.
        /// </summary>
        public static IPrintModeData BuildPrintModeData(PrintModeDataMessage printModeDataMessage)
        {
            if (printModeDataMessage == null)
                return null;
                        
            return new Services.Models.PrintModeData
            {
                Name = printModeDataMessage.Name,
                LayerHeight = printModeDataMessage.LayerHeight,
                RadialDPI = printModeDataMessage.RadialDPI,
                TangentialDPI = printModeDataMessage.TangentialDPI,
                TravelsPerSwath = printModeDataMessage.TravelsPerSwath,
                NumberOfNozzlesForScattering = printModeDataMessage.NumberOfNozzlesForScattering,
                RollerWastePercent = printModeDataMessage.RollerWastePercent,
                FireFrequency = printModeDataMessage.FireFrequency,
                InterlaceVector0 = printModeDataMessage.InterlaceVector0,
                InterlaceVector1 = printModeDataMessage.InterlaceVector1,
                InterlaceVector2 = printModeDataMessage.InterlaceVector2,
                InterlaceVector3 = printModeDataMessage.InterlaceVector3,
                InterlaceVector4 = printModeDataMessage.InterlaceVector4,
                InterlaceVector5 = printModeDataMessage.InterlaceVector5,
                InterlaceVector6 = printModeDataMessage.InterlaceVector6,
                InterlaceVector7 = printModeDataMessage.InterlaceVector7,
                VisibleToGui = printModeDataMessage.VisibleToGui
            };
        }

        /// <summary>
        /// Projects each print mode message through BuildPrintModeData and materialises the result;
        /// a null message gives null.
        /// </summary>
        public static IPrintModeData[] BuildPrintModeDataArray(PrintModeDataArrayMessage printModeDataArrayMessage)
        {
            if (printModeDataArrayMessage == null)
                return null;

            return printModeDataArrayMessage.PrintModeDataMessages.Select(printModeDataMessage => BuildPrintModeData(printModeDataMessage)).ToArray(); 
        }
        #endregion PrintModeData

        #region Rules

        /// <summary>
        /// Projects each rule message through BuildRuleParameterData into an array; a null message
        /// gives null.
        /// </summary>
        public static IRuleParameterData[] BuildRuleParameterDataArray(RuleParameterDataArrayMessage ruleParameterDataArrayMessage)
        {
            if (ruleParameterDataArrayMessage == null)
                return null;

            return ruleParameterDataArrayMessage.RuleParameterDataMessages.Select(ruleParameterDataMessage => BuildRuleParameterData(ruleParameterDataMessage)).ToArray();
        }

        /// <summary>
        /// Pairs the parameter name with its rule, cast by number to DominationRule.
        /// </summary>
        public static IRuleParameterData BuildRuleParameterData(RuleParameterDataMessage ruleParameterDataMessage)
        {
            if (ruleParameterDataMessage == null)
                return null;

            return new Services.Models.RuleParameterData(ruleParameterDataMessage.ParameterName, (DominationRule)ruleParameterDataMessage.Rule);
        }
        #endregion Rules

        /// <summary>
        /// Projects each waveform message through BuildWaveformData, which also builds its
        /// calibration data.
        /// </summary>
        public static IWaveformData[] BuildWaveformDataArray(WaveformDataArrayMessage waveformDataArrayMessage)
        {
            if (waveformDataArrayMessage == null)
                return null;

            return waveformDataArrayMessage.WaveformDataMessages.Select(waveformDataMessage => BuildWaveformData(waveformDataMessage)).ToArray();
        }

        /// <summary>
        /// Projects each entry through BuildErrorInStateRecovery into an array; a null message
        /// gives null.
        /// </summary>
        public static ErrorInStateRecovery[] BuildErrorInStateRecoveryArray(ErrorInStateRecoveryArrayMessage errorInStateRecoveryArrayMessage)
        {
            if (errorInStateRecoveryArrayMessage == null)
                return null;

            return errorInStateRecoveryArrayMessage.ErrorInStateRecoveryMessages.Select(errorInStateRecoveryMessage => BuildErrorInStateRecovery(errorInStateRecoveryMessage)).ToArray();
        }

        /// <summary>
        /// Copies the per-state fields one for one together with source, priority, code and
        /// description, with no conversion applied.
        /// </summary>
        public static ErrorInStateRecovery BuildErrorInStateRecovery(ErrorInStateRecoveryMessage errorInStateRecoveryMessage)
        {
            if (errorInStateRecoveryMessage == null)
                return null;

            return new ErrorInStateRecovery()
            {
                Id = errorInStateRecoveryMessage.Id,
                PrepareForReady = errorInStateRecoveryMessage.PrepareForReady,
                Transitioning = errorInStateRecoveryMessage.Transitioning,
                ErrorHandler = errorInStateRecoveryMessage.ErrorHandler,
                Error = errorInStateRecoveryMessage.Error,
                Alert = errorInStateRecoveryMessage.Alert,
                Shutdown = errorInStateRecoveryMessage.Shutdown,
                FirmwareUpdate = errorInStateRecoveryMessage.FirmwareUpdate,
                PostPrint = errorInStateRecoveryMessage.PostPrint,
                Resuming = errorInStateRecoveryMessage.Resuming,
                Paused = errorInStateRecoveryMessage.Paused,
                Pausing = errorInStateRecoveryMessage.Pausing,
                InJobMaintenance = errorInStateRecoveryMessage.InJobMaintenance,
                Printing = errorInStateRecoveryMessage.Printing,
                PrePrint = errorInStateRecoveryMessage.PrePrint,
                Maintenance = errorInStateRecoveryMessage.Maintenance,
                Idle = errorInStateRecoveryMessage.Idle,
                PowerUp = errorInStateRecoveryMessage.PowerUp,
                Source = errorInStateRecoveryMessage.Source,
                Priority = errorInStateRecoveryMessage.Priority,
                Code = errorInStateRecoveryMessage.Code,
                Description = errorInStateRecoveryMessage.Description,
                ReadyToPrint = errorInStateRecoveryMessage.ReadyToPrint,
                Service = errorInStateRecoveryMessage.Service
            };
        }

        /// <summary>
        /// Projects each entry through BuildMrwData into an array; a null message gives null.
        /// </summary>
        public static IMrwData[] BuildMrwDataArray(MrwDataArrayMessage mrwDataArrayMessage)
        {
            if (mrwDataArrayMessage == null)
                return null;

            return mrwDataArrayMessage.MrwDataMessages.Select(mrwDataMessage => BuildMrwData(mrwDataMessage)).ToArray();
        }

        /// <summary>
        /// Copies the from and to material ids, travel count and the two flags as they are.
        /// </summary>
        public static IMrwData BuildMrwData(MrwDataMessage mrwDataMessage)
        {
            if (mrwDataMessage == null)
                return null;

            return new Services.Models.MrwData
            {
                MaterialToId = mrwDataMessage.MaterialToId,
                MaterialFromId = mrwDataMessage.MaterialFromId,
                TravelCount = mrwDataMessage.TravelCount,
                CanShareHead = mrwDataMessage.CanShareHead,
                IsHowNeeded = mrwDataMessage.IsHowNeeded,
            };
        }

        /// <summary>
        /// Projects each alert action through BuildAlertActionData into an array; a null message
        /// gives null.
        /// </summary>
        public static IAlertActionData[] BuildAlertActionDataArray(AlertActionsArray alertActionsArrayMessage)
        {
            if (alertActionsArrayMessage == null)
                return null;

            return alertActionsArrayMessage.AlertActions.Select(alertActionMessage => BuildAlertActionData(alertActionMessage)).ToArray();
        }

        /// <summary>
        /// AlertActionGuiType is cast by number, so the wire and model enums must share values; the
        /// other fields are copied.
        /// </summary>
        public static IAlertActionData BuildAlertActionData(AlertActions alertActionMessage)
        {
            if (alertActionMessage == null)
                return null;

            return new Services.Models.AlertActionData
            {
                Code = alertActionMessage.Code,
                AlertDescription = alertActionMessage.AlertDescription,
                AlertActionGuiType = (AlertActionGuiType)alertActionMessage.AlertActionGuiType,
                AlertActionGuiName = alertActionMessage.AlertActionGuiName,
            };
        }

        /// <summary>
        /// Projects each history entry through BuildParametersHistory into an array; a null message
        /// gives null.
        /// </summary>
        public static ParametersHistory[] BuildParametersHistoryArray(ParametersHistoryArrayMessage parametersHistoryArrayMessage)
        {
            if (parametersHistoryArrayMessage == null)
                return null;

            return parametersHistoryArrayMessage.ParametersHistoryMessages.Select(parametersHistoryMessage => BuildParametersHistory(parametersHistoryMessage)).ToArray();
        }

        /// <summary>
        /// The entry's timestamp is converted to local time; id, parameter id and value are copied.
        /// </summary>
        public static ParametersHistory BuildParametersHistory(ParametersHistoryMessage parametersHistoryMessage)
        {
            if (parametersHistoryMessage == null)
                return null;

            return new ParametersHistory()
            {
                Id = parametersHistoryMessage.Id,
                ParameterId = parametersHistoryMessage.ParameterId,
                DateTime = BuildDateTime(parametersHistoryMessage.DateTime),
                Value = parametersHistoryMessage.Value,
            };
        }

        /// <summary>
        /// Entries whose value type has no counter builder come back as null slots in the array, so
        /// callers must expect nulls in the result.
        /// </summary>
        public static ICounter[] BuildCountersArray(MaintenanceCountersArray maintenanceCountersArrayMessage)
        {
            if (maintenanceCountersArrayMessage == null)
                return null;

            return maintenanceCountersArrayMessage.MaintenanceCounters.Select(maintenanceCounterMessage => BuildCounter(maintenanceCounterMessage)).ToArray();
        }

        /// <summary>
        /// Only integer counters are built. Float, boolean and string types log a warning and
        /// return null, and a type number matching no case also returns null, without a warning.
        /// </summary>
        public static ICounter BuildCounter(MaintenanceCounter maintenanceCounterMessage)
        {
            if (maintenanceCounterMessage == null)
                return null;

            ICounter counter = null;
            switch ((Services.ValueType)maintenanceCounterMessage.ValueType)
            {
                case Services.ValueType.Integer:
                    {
                        // The last-updated time is converted first so it can be tested below: a
                        // converted value equal to DateTime.MinValue is passed on as null.
                        DateTime dateTime = BuildDateTime(maintenanceCounterMessage.LastUpdatedTime);

                        // Constructor arguments are positional and the ID, category, sub-category,
                        // units and access rights are cast by number, so the wire numbering must
                        // match the DataAccess enums.
                        counter = new IntegerCounter((CounterIDs)maintenanceCounterMessage.CounterID
                                       , maintenanceCounterMessage.Description
                                       , (CountersCategory)maintenanceCounterMessage.Category
                                       , (CountersSubCategory)maintenanceCounterMessage.SubCategory
                                       , (Units)maintenanceCounterMessage.Units
                                       , maintenanceCounterMessage.FwName
                                       , maintenanceCounterMessage.WizardName
                                       , (AccessRights)maintenanceCounterMessage.AccessRights
                                       , maintenanceCounterMessage.FactoryUpdate
                                       , maintenanceCounterMessage.MinValue
                                       , maintenanceCounterMessage.MaxValue
                                       , maintenanceCounterMessage.DefaultValue
                                       , maintenanceCounterMessage.Value
                                       , maintenanceCounterMessage.DoCopy
                                       , maintenanceCounterMessage.Threshold
                                       , maintenanceCounterMessage.LastSystemOnTime
                                       , maintenanceCounterMessage.LastPrintTime
                                       , dateTime == DateTime.MinValue ? null : (DateTime?)dateTime);
                        break;
                    }

                // Only a warning is logged, leaving counter null, so the caller receives null for
                // this counter.
                case Services.ValueType.Float:
                    Logger.Log(LogLevel.Warning, "BuildCounter - cannot convert MaintenanceCounter with ValueType = Float to FloatCounter");
                    break;

                case Services.ValueType.Boolean:
                    Logger.Log(LogLevel.Warning, "BuildCounter - cannot convert MaintenanceCounter with ValueType = Boolean to BooleanCounter");
                    break;

                case Services.ValueType.String:
                    Logger.Log(LogLevel.Warning, "BuildCounter - cannot convert MaintenanceCounter with ValueType = String to StringCounter");
                    break;
            }

            return counter;
        }

        /// <summary>
        /// Projects each entry into a primitive-and-category pair; a null message gives null.
        /// </summary>
        public static Tuple<OperationPrimitive, string>[] BuildPrimitiveConfigurationCategories(PrimitiveConfigurationCategoriesArrayMessage primitiveConfigurationCategoriesArrayMessage)
        {
            if (primitiveConfigurationCategoriesArrayMessage == null)
                return null;

            return primitiveConfigurationCategoriesArrayMessage.PrimitiveConfigurationCategoriesMessages.Select(primitiveConfigurationCategoriesMessage => BuildPrimitiveConfigurationCategory(primitiveConfigurationCategoriesMessage)).ToArray();
        }

        /// <summary>
        /// The operation primitive is cast by number and paired with its category name in a Tuple.
        /// </summary>
        public static Tuple<OperationPrimitive, string> BuildPrimitiveConfigurationCategory(PrimitiveConfigurationCategoriesMessage primitiveConfigurationCategoriesMessage)
        {
            if (primitiveConfigurationCategoriesMessage == null)
                return null;

            return new Tuple<OperationPrimitive, string>((OperationPrimitive)primitiveConfigurationCategoriesMessage.OperationPrimitive,
                                                          primitiveConfigurationCategoriesMessage.CategoryName);
        }

        /// <summary>
        /// Projects each entry through BuildMaintenanceData into an array; a null message gives
        /// null.
        /// </summary>
        public static IMaintenanceData[] BuildMaintenanceDataArray(MaintenanceDataArrayMessage maintenanceDataArrayMessage)
        {
            if (maintenanceDataArrayMessage == null)
                return null;

            return maintenanceDataArrayMessage.MaintenanceDataMessages.Select(maintenanceDataMessage => BuildMaintenanceData(maintenanceDataMessage)).ToArray();
        }

        /// <summary>
        /// Action and Status are cast by number, and both start and end timestamps are converted to
        /// local time; the alert and JSON display data are copied.
        /// </summary>
        public static IMaintenanceData BuildMaintenanceData(MaintenanceDataMessage maintenanceDataMessage)
        {
            if (maintenanceDataMessage == null)
                return null;

            return new MaintenanceData
            {
                Id = maintenanceDataMessage.Id,
                Action = (MaintenanceDbAction)maintenanceDataMessage.Action,
                StartDateTime = BuildDateTime(maintenanceDataMessage.StartDateTime),
                EndDateTime = BuildDateTime(maintenanceDataMessage.EndDateTime),                
                Status = (MaintenanceDbStatus)maintenanceDataMessage.Status,
                Alert = maintenanceDataMessage.Alert,
                JsonDisplayData = maintenanceDataMessage.JsonDisplayData
            };
        }

        #region Print Job

        /// <summary>
        /// Header, Model and Model.Rect are all dereferenced without checks, so the slice message
        /// must carry each of them.
        /// </summary>
        public static Common.Business.Slice BuildSlice(NewSliceMessage sliceMessage)
        {

            // Logs the slice geometry at debug level before building it; the interpolated strings
            // are formatted on every call.
            Logger.Log(LogLevel.Debug, 
                $"Building New slice from message: " +
                $"SliceNum = {sliceMessage.Header.SliceNumber}, " +
                $"SliceZ = {sliceMessage.Header.SliceHeight}, " +
                $"RowOffset = {sliceMessage.Model.Rect.Y}, " +
                $"ColOffset = {sliceMessage.Model.Rect.X}, " +
                $"NumRows = {sliceMessage.Model.Rect.Height}, " +
                $"NumCols = {sliceMessage.Model.Rect.Width}, " +
                $"HasAirPixels = {sliceMessage.HasAirPixels}");

            Logger.Log(LogLevel.Debug,
                    $"New slice bmpRes={sliceMessage.Header.BitmapRes} " +
                    $"compress={sliceMessage.Header.CompressType} " +
                    $"headerSize={sliceMessage.Header.HeaderSize} " +
                    $"#bmps={sliceMessage.Header.NofBitmaps} " +
                    $"headerResereved= {sliceMessage.Header.Resereved}");
            // ToByteArray copies the bitmap bytes out of the message. The rectangle maps Y to the
            // row offset, X to the column offset, Height to rows and Width to columns; for example
            // a rect at X=10, Y=20, 100 wide and 50 high gives row offset 20, column offset 10, 50
            // rows and 100 columns.
            return new Common.Business.Slice(sliceMessage.Model.BmpBytes.ToByteArray(),
                  (int)sliceMessage.Header.SliceNumber,
                  sliceMessage.Header.SliceHeight,
                  (int)sliceMessage.Model.Rect.Y,
                  (int)sliceMessage.Model.Rect.X,
                  (int)sliceMessage.Model.Rect.Height, (int)sliceMessage.Model.Rect.Width, sliceMessage.HasAirPixels);
        }

        #endregion Print Job

        #region Self Test
        /// <summary>
        /// Each entry becomes a GlobalTestId from its group, test and step ids, in message order; a
        /// null field gives null, while an empty field gives an empty array.
        /// </summary>
        public static IGlobalTestId[] BuildGlobalTestIdArray(RepeatedField<GalleNo.GlobalTestId> globalTestIdArray)
        {
            if (globalTestIdArray == null)
                return null;

            List<IGlobalTestId> list = new List<IGlobalTestId>();
            foreach (var globalTestIdMessage in globalTestIdArray)
            {
                list.Add(new Common.Business.Models.GlobalTestId(
                    globalTestIdMessage.GroupId,
                    globalTestIdMessage.TestId,
                    globalTestIdMessage.StepId));
            }

            return list.ToArray();
        }
        #endregion
    }
}
#endregion UI values
