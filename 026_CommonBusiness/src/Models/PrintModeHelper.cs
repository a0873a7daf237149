/*
 * Static helpers that work from a print mode and the per-channel material IDs and destination
 * heads. They group physical channels into virtual channels, check duplicated materials against
 * the rules of each mode, filter the print modes offered by licence and GUI visibility, and write
 * the database parameters that depend on the mode. No state is shared: every method gets all it
 * needs through its arguments and calls out to the parameter manager, licence wrapper or machine
 * configuration. Mode families recur throughout: tri and quad jetting, dual jetting, the Ivory
 * mode grouped by three channels, and all other modes with one channel each.
 */
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Wrappers;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Models;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Models
{
    public static class PrintModeHelper
    {
        /// <summary>
        /// Builds a fixed channel layout for a mode without checking which heads the channels go
        /// to. For tri and quad modes it groups neighbouring channels that share a material, but
        /// only when the materials are not all cleansers and there is one material per machine
        /// channel. Otherwise it falls back to a fixed split.
        /// </summary>
        public static List<IVirtualChannelData>
            GetDefaultVirtualChannelsConfiguration(WorkingMode printMode,
                                                   IList<IMaterialData> expectedMaterials,
                                                   bool allExpectedMaterialsAreCleansers,
                                                   IMachineConfiguration machineConfiguration)
        {
            var virtualChannels = new List<IVirtualChannelData>();

            switch (printMode)
            {
                case WorkingMode.TriJettingMode:
                case WorkingMode.TriJetting_QME_SL_Mode:
                case WorkingMode.QuadJettingMode:
                    if (!allExpectedMaterialsAreCleansers && expectedMaterials.Count == machineConfiguration.NumberOfChannels)
                    {
                        // Channel 0 always opens the first virtual channel, so the loop below
                        // starts at physical channel 1 and compares each channel with the one
                        // before it.
                        virtualChannels.Add(new VirtualChannelData(0, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(0) }));

                        int iVirtual = 1;
                        for (int iPhysical = 1; iPhysical < expectedMaterials.Count; ++iPhysical)
                        {
                            // A repeated material adds a separate single-channel group to the
                            // current virtual channel. For example, materials A,A,B,B,C,C give
                            // virtual channels {0},{1} / {2},{3} / {4},{5}.
                            if (expectedMaterials[iPhysical].MaterialId == expectedMaterials[iPhysical - 1].MaterialId)
                            {
                                // PrintingTogetherGroups is an array, so it is copied to a list,
                                // extended and assigned back rather than appended in place.
                                var newPrintingTogetherGroupList = virtualChannels.Last().PrintingTogetherGroups.ToList();
                                newPrintingTogetherGroupList.Add(new PrintingTogetherGroup((uint)iPhysical));
                                virtualChannels.Last().PrintingTogetherGroups = newPrintingTogetherGroupList.ToArray();
                            }
                            else
                            {
                                virtualChannels.Add(new VirtualChannelData(iVirtual++, new IPrintingTogetherGroup[] { new PrintingTogetherGroup((uint)iPhysical) }));
                            }
                        }
                    }
                    else
                    {
                        // A four-channel machine gets two single-channel virtual channels and one
                        // channel pairing 2 and 3. Other machines get three pairs.
                        if (machineConfiguration.NumberOfChannels == 4) // Cyclone Mach4
                        {
                            virtualChannels.Add(new VirtualChannelData(0, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(0) })); // Material
                            virtualChannels.Add(new VirtualChannelData(1, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(1) })); // Material
                            virtualChannels.Add(new VirtualChannelData(2, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(2), new PrintingTogetherGroup(3) })); // Support
                        }
                        else
                        {
                            virtualChannels.Add(new VirtualChannelData(0, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(0), new PrintingTogetherGroup(1) })); // Material
                            virtualChannels.Add(new VirtualChannelData(1, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(2), new PrintingTogetherGroup(3) })); // Support
                            virtualChannels.Add(new VirtualChannelData(2, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(4), new PrintingTogetherGroup(5) })); // Material
                        }
                    }
                    break;
                case WorkingMode.DualjettingMode:
                case WorkingMode.Dualjetting_HD_Mode:
                case WorkingMode.Dualjetting_QME_SL_Mode:
                    // Dual modes put both channels of a pair into one group, unlike the tri/quad
                    // branch, which makes one group per channel. The third pair exists only on
                    // machines with more than four channels.
                    virtualChannels.Add(new VirtualChannelData(0, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(0, 1) }));
                    virtualChannels.Add(new VirtualChannelData(1, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(2, 3) }));
                    if (machineConfiguration.NumberOfChannels > 4)
                        virtualChannels.Add(new VirtualChannelData(2, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(4, 5) }));
                    break;
                case WorkingMode.Dualjetting_Ivory_Mode:
                    // Ivory mode joins three consecutive channels into a single group, giving two
                    // virtual channels.
                    virtualChannels.Add(new VirtualChannelData(0, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(0, 1, 2) })); // Box 1
                    virtualChannels.Add(new VirtualChannelData(1, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(3, 4, 5) })); // Box 2
                    break;
                default:
                    // Any other mode maps each physical channel to its own virtual channel: four,
                    // or six when the machine has more than four channels.
                    virtualChannels.Add(new VirtualChannelData(0, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(0) }));
                    virtualChannels.Add(new VirtualChannelData(1, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(1) }));
                    virtualChannels.Add(new VirtualChannelData(2, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(2) }));
                    virtualChannels.Add(new VirtualChannelData(3, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(3) }));
                    if (machineConfiguration.NumberOfChannels > 4)
                    {
                        virtualChannels.Add(new VirtualChannelData(4, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(4) }));
                        virtualChannels.Add(new VirtualChannelData(5, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(5) }));
                    }
                    break;
            }

            return virtualChannels;
        }

        // Function to calculate the virtual channels setup according to the material loaded and relevant print mode
        public static List<IVirtualChannelInfo>
            CalculateVirtualChannelInfoSetup(WorkingMode printMode,
                                             int[] materialIds,
                                             ChannelInfo[] channelsInfo,
                                             IParameterManager parameterManager)
        {
            // An empty input, or one where the material and channel arrays differ in length, is
            // logged as fatal and yields an empty list instead of a partial layout.
            if (materialIds.Length == 0 || materialIds.Length != channelsInfo.Length)
            {
                Logger.Log(LogLevel.Fatal, "Wrong input parameters.");
                return new List<IVirtualChannelInfo>();
            }

            // expectedMaterialId and backChannelToCompare describe the channel that opened the
            // current virtual channel. Each later channel is compared with that opener, not simply
            // with its direct neighbour.
            var expectedMaterialId = materialIds[0];  // First material is our expected material
            var backChannelToCompare = 0;
            var virtualChannels = new List<IVirtualChannelInfo>();

            switch (printMode)
            {
                case WorkingMode.TriJettingMode:
                case WorkingMode.TriJetting_QME_SL_Mode:
                case WorkingMode.QuadJettingMode:
                    // A channel joins the current virtual channel only when it has the opener's
                    // material and goes to the same head. For example, materials 5,5,7,7 on heads
                    // 0,0,1,1 give {0},{1} and {2},{3}, while 5,5 on heads 0,1 give two virtual
                    // channels.
                    for (var i = 0; i < channelsInfo.Length; ++i)
                    {
                        if (expectedMaterialId == materialIds[i] &&
                            channelsInfo[backChannelToCompare].DestinationHead == channelsInfo[i].DestinationHead)
                        {
                            // On the first pass, channel 0 matches itself, so this else branch
                            // creates the first virtual channel. The support flag always comes
                            // from the material of the channel that opens a virtual channel.
                            if (virtualChannels.Count > 0)
                            {
                                // Here a matching channel adds a new single-channel group to the
                                // last virtual channel, using a copy because the groups are held
                                // in an array.
                                var newList = virtualChannels.Last().PrintingTogetherGroups.ToList();
                                newList.Add(new PrintingTogetherGroup((uint)i));
                                virtualChannels.Last().PrintingTogetherGroups = newList.ToArray();
                            }
                            else
                            {
                                IPrintingTogetherGroup[] printTogether = { new PrintingTogetherGroup((uint)i) };
                                virtualChannels.Add(new VirtualChannelInfo(printTogether, parameterManager.GetMaterialById(materialIds[i]).IsSupport));
                            }
                        }
                        else
                        {
                            IPrintingTogetherGroup[] printTogether = { new PrintingTogetherGroup((uint)i) };
                            virtualChannels.Add(new VirtualChannelInfo(printTogether, parameterManager.GetMaterialById(materialIds[i]).IsSupport));
                            backChannelToCompare = i;
                            expectedMaterialId = materialIds[i];
                        }
                    }
                    break;

                case WorkingMode.DualjettingMode:
                case WorkingMode.Dualjetting_HD_Mode:
                case WorkingMode.Dualjetting_QME_SL_Mode:
                    for (var i = 0; i < materialIds.Length && i < channelsInfo.Length; ++i)
                    {
                        if (expectedMaterialId == materialIds[i] &&
                            channelsInfo[backChannelToCompare].DestinationHead == channelsInfo[i].DestinationHead)
                        {
                            if (virtualChannels.Count > 0)
                            {
                                // Dual modes instead widen the first group of the last virtual
                                // channel with AddChannel, so channels 0 and 1 on one head end up
                                // in one group (0,1).
                                virtualChannels.Last().PrintingTogetherGroups[0].AddChannel((uint)i);
                            }
                            else
                            {
                                IPrintingTogetherGroup[] printTogether = { new PrintingTogetherGroup((uint)i) };
                                virtualChannels.Add(new VirtualChannelInfo(printTogether, parameterManager.GetMaterialById(materialIds[i]).IsSupport));
                            }
                        }
                        else
                        {
                            IPrintingTogetherGroup[] printTogether = { new PrintingTogetherGroup((uint)i) };
                            virtualChannels.Add(new VirtualChannelInfo(printTogether, parameterManager.GetMaterialById(materialIds[i]).IsSupport));
                            backChannelToCompare = i;
                            expectedMaterialId = materialIds[i];
                        }
                    }
                    break;

                case WorkingMode.Dualjetting_Ivory_Mode:
                    // Ivory mode steps through the channels in threes and ignores any trailing
                    // channels that do not fill a triple. A triple whose three materials are not
                    // identical produces no virtual channel at all.
                    for (var i = 0; i + 2 < materialIds.Length && i + 2 < channelsInfo.Length; i += 3)
                    {
                        if (materialIds[i] == materialIds[i + 1] && materialIds[i] == materialIds[i + 2])
                        {
                            IPrintingTogetherGroup[] printTogether = { new PrintingTogetherGroup((uint)i, (uint)(i + 1), (uint)(i + 2)) };
                            virtualChannels.Add(new VirtualChannelInfo(printTogether, parameterManager.GetMaterialById(materialIds[i]).IsSupport));
                        }
                    }
                    break;

                default:
                    bool isAnyChannelSupport = false;
                    // The loop walks from the last channel down. It asks for the support flag only
                    // until the first support material is found; every lower channel after that is
                    // marked non-support without a lookup. For example, with support at channels 4
                    // and 5, only channel 5 is flagged.
                    for (var i = materialIds.Length - 1; i >= 0; i--)
                    {
                        IPrintingTogetherGroup[] printTogether = { new PrintingTogetherGroup((uint)i) };
                        if (!isAnyChannelSupport)
                        {
                            var isSupport = parameterManager.GetMaterialById(materialIds[i]).IsSupport;
                            virtualChannels.Add(new VirtualChannelInfo(printTogether, isSupport));
                            if (isSupport)
                                isAnyChannelSupport = true;
                        }
                        else
                        {
                            virtualChannels.Add(new VirtualChannelInfo(printTogether, false));
                        }
                    }
                    // Reversing restores ascending channel order after the backward walk.
                    virtualChannels.Reverse();
                    break;
            }


            return virtualChannels;
        }

        /// <summary>
        /// Intended presets are needed whenever a preset is chosen. Without a preset, they are
        /// needed only for the DentaModel_0_DT mode when the first licensed package name equals one
        /// of the two names listed. Later package names are never examined.
        /// </summary>
        public static bool CheckIntendedPresetsNeeded(WorkingMode printMode,
                                                      IntendedMrwPreset preset,
                                                      IMaterialsLicenseApiWrapper materialsLicenseApi,
                                                      IMaterialManager materialManager)
        {
            var licensedCapabilities = materialsLicenseApi.GetLicensedPackageNameList();
            return preset != IntendedMrwPreset.None ||
                   ((licensedCapabilities[0] == "J5 DentaJet" || licensedCapabilities[0] == "J55 Gen") && printMode == WorkingMode.DentaModel_0_DT);
        }

        /// <summary>
        /// True only when the licensed material list holds both material codes.
        /// </summary>
        public static bool IsTrueDentToughExists(IMaterialsLicenseApiWrapper materialsLicenseApi)
        {
            var licensedMaterials = materialsLicenseApi.GetLicensedMaterialList(null);

            return licensedMaterials.Contains("TDM150") && licensedMaterials.Contains("TDM170");
        }

        /// <summary>
        /// Compares one channel's material with each later channel only, so a duplicate that sits
        /// before the given channel is not found from this call. The returned tuple is the
        /// duplication flag, then the channels on the same head, then the channels whose duplicate
        /// placement fits the mode.
        /// </summary>
        public static (bool, HashSet<int>, HashSet<int>)
            CheckMaterialDuplication(WorkingMode printMode,
                                     int channel,
                                     int[] materialIds,
                                     ChannelInfo[] channelsInfo)
        {
            var isDuplicated = false;
            var matchingMaterialHeLocations = new HashSet<int>();
            var wrongMaterialHeLocations = new HashSet<int>();
            // The modes listed here skip the check entirely and return false with two empty sets.
            if (printMode != WorkingMode.UNKNOWN && printMode != WorkingMode.Debug &&
               printMode != WorkingMode.Cartridge_Calibration && printMode != WorkingMode.J55_LegacyDJ &&
               printMode != WorkingMode.fixedExposureMode && printMode != WorkingMode.DentaModel_0_Textura)
            {
                // channelsInfo.Count() bounds the loop, so materialIds is expected to be at least
                // as long as channelsInfo.
                for (var i = channel + 1; i < channelsInfo.Count(); ++i)
                {
                    if (materialIds[channel] == materialIds[i])
                    {
                        isDuplicated = true;

                        var isRelevantMode = printMode == WorkingMode.
                                            DentoGraphy_Mode ||
                                            printMode == WorkingMode.
                                            DentaModel_0_DT ||
                                            printMode == WorkingMode.
                                            RandomMaterialsMode ||
                                            printMode == WorkingMode.
                                            Tri_QME_SL_Mode
                                            ;

                        // Because && binds tighter than ||, a pair counts as matching in any of
                        // three cases. The first covers the four listed modes. The second covers
                        // the tri, quad and dual modes when the two channels go to different
                        // heads. The third covers Ivory mode when the rounded head distance is
                        // above 1: heads 0 and 2 qualify, heads 0 and 1 do not.
                        if (isRelevantMode ||
                            (printMode == WorkingMode.TriJettingMode
                            || printMode == WorkingMode.TriJetting_QME_SL_Mode
                            || printMode == WorkingMode.QuadJettingMode
                            || printMode == WorkingMode.DualjettingMode
                            || printMode == WorkingMode.Dualjetting_HD_Mode
                            || printMode == WorkingMode.Dualjetting_QME_SL_Mode)
                            && channelsInfo[channel].
                                DestinationHead != channelsInfo[i].DestinationHead ||
                            printMode == WorkingMode.Dualjetting_Ivory_Mode
                            && (int)(Math.Abs(channelsInfo[channel].DestinationHead - channelsInfo[i].DestinationHead) + 0.5) > 1)
                        {
                            matchingMaterialHeLocations.Add(channel);
                            matchingMaterialHeLocations.Add(i);
                        }

                        // The same material on two channels that share a head is recorded
                        // separately, whatever the mode, and a pair may land in both sets.
                        if (channelsInfo[channel].DestinationHead == channelsInfo[i].DestinationHead)
                        {
                            wrongMaterialHeLocations.Add(channel);
                            wrongMaterialHeLocations.Add(i);
                        }
                    }
                }
            }
            return (isDuplicated, wrongMaterialHeLocations, matchingMaterialHeLocations);
        }

        /// <summary>
        /// Checks if the materials in the duplicated material scenario are valid for the relevant print mode
        /// </summary>
        /// <returns>
        /// isValid: true if the materials are valid for the relevant print mode according to HE duplication scheme,
        /// heIndeces: the elements of materialIds array that can't be printed together
        /// </returns>
        public static (bool, HashSet<int>)
            CheckIfDuplicatedMaterialsValidForPrintMode(WorkingMode printMode,
                                                        int duplicationCounter,
                                                        int[] materialIds,
                                                        ChannelInfo[] channelsInfo,
                                                        IMachineConfiguration machineConfiguration)
        {
            var isValid = true;
            var heIndeces = new HashSet<int>();
            // A mode without a cartridge list marks every channel index as invalid.
            if (machineConfiguration.GetCartridgeListByMode(printMode) == null)  // Print mode doesn't support duplication, for example: Ceramics
            {
                isValid = false;
                for (var i = 0; i < channelsInfo.Count(); ++i) heIndeces.Add(i);
            } // Tri-jetting, Quad-jetting and Dual-jetting print modes
            else if (printMode == WorkingMode.TriJettingMode || printMode == WorkingMode.QuadJettingMode ||
                    printMode == WorkingMode.TriJetting_QME_SL_Mode || printMode == WorkingMode.
                    DualjettingMode || printMode == WorkingMode.Dualjetting_HD_Mode ||
                    printMode == WorkingMode.Dualjetting_QME_SL_Mode)
            {
                // Tri, quad and dual modes need at least one duplication. Zero or a negative count
                // marks every channel.
                if (duplicationCounter <= 0)  // No duplicated materials
                {
                    isValid = false;
                    for (var i = 0; i < channelsInfo.Count(); ++i) heIndeces.Add(i);
                }
                else if ((duplicationCounter != 3 &&
                        (machineConfiguration.MachineType == MachineType.Four_Slots ||
                        machineConfiguration.MachineType == MachineType.Eight_Slots)) ||
                        ((printMode == WorkingMode.DualjettingMode ||
                        printMode == WorkingMode.Dualjetting_HD_Mode ||
                        printMode == WorkingMode.Dualjetting_QME_SL_Mode) && duplicationCounter != 2 &&
                        machineConfiguration.MachineType == MachineType.Six_Slots))
                {
                    // The result is invalid whenever the count is wrong. Only channel pairs (0,1),
                    // (2,3) and so on that share a head but hold different materials are reported.
                    // The set can therefore be empty even though the result is invalid.
                    isValid = false;

                    for (var i = 0; i < channelsInfo.Count(); i += 2)
                    {
                        if (channelsInfo[i].DestinationHead == channelsInfo[i + 1].DestinationHead && materialIds[i] != materialIds[i + 1])
                        {
                            heIndeces.Add(i);
                            heIndeces.Add(i + 1);
                        }
                    }
                }
            }
            else if (printMode == WorkingMode.Dualjetting_Ivory_Mode) // All printModes where HE duplication is unite by 3
            {
                // Ivory mode is rejected outright on six-slot machines.
                if (machineConfiguration.MachineType == MachineType.Six_Slots)
                {
                    isValid = false;
                    for (var i = 0; i < channelsInfo.Count(); ++i) heIndeces.Add(i);
                }
                else
                {
                    // Otherwise every triple must hold one material. Each mixed triple adds all
                    // three indices and makes the result invalid.
                    for (var i = 0; i < channelsInfo.Count(); i += 3)
                    {
                        if (!(materialIds[i] == materialIds[i + 1] && materialIds[i] == materialIds[i + 2]))
                        {
                            isValid = false;
                            heIndeces.Add(i);
                            heIndeces.Add(i + 1);
                            heIndeces.Add(i + 2);
                        }
                    }
                }
            }
            // Modes that have a cartridge list but belong to none of these groups come back valid
            // with an empty set.
            return (isValid, heIndeces);
        }
        /// <summary>
        /// Returns an empty array when the licensing wrapper is missing or reports an error, so
        /// callers cannot tell "not ready" from "nothing licensed".
        /// </summary>
        public static WorkingMode[] GetSupportedModes(IMaterialsLicenseApiWrapper materialsLicenseApi,
                                                      IParameterManager parameterManager,
                                                      MachineType currPrinter,
                                                      WorkingMode currMode,
                                                      bool isAfterLongShutdown = false,
                                                      bool withCurrentRestrictions = false)
        {
            if (materialsLicenseApi is null || materialsLicenseApi.LastError != CycloneErrorsAlerts.None)
            {
                Logger.Log(LogLevel.Error, "Licensing API not ready yet");
                return Array.Empty<WorkingMode>();
            }

            var supportedModes = new List<WorkingMode>();

            var licensedCapabilities = new HashSet<string>();
            var capabilities = materialsLicenseApi.GetLicensedModesListFullName(null);
            foreach (var cap in capabilities)
            {
                // Whitespace is stripped from licensed mode names so that they can be matched
                // against enum name tokens, which contain none.
                licensedCapabilities.Add(new string(cap.Where(unicode => !char.IsWhiteSpace(unicode)).ToArray()));
            }

            var possibleWorkingModes = Enum.GetValues(typeof(WorkingMode));

            foreach (WorkingMode mode in possibleWorkingModes)
            {
                var modeString = mode.ToString();
                // Modes with no parameter entry, or hidden from the GUI, are skipped before the
                // licence is considered.
                var printModeInfo = parameterManager.GetPrintMode(modeString);

                if (printModeInfo is null || !printModeInfo.VisibleToGui)
                    continue;

                var splittedMode = modeString.Split('_');

                // A mode is supported only when every underscore-separated token of its enum name
                // is licensed. For example, Dualjetting_HD_Mode needs "Dualjetting", "HD" and
                // "Mode".
                if (splittedMode.All(capability => licensedCapabilities.Contains(capability)))
                {
                    supportedModes.Add(mode);
                }
            }

            if (withCurrentRestrictions)
            {
                // On an eight-slot machine, outside the state after a long shutdown, only the
                // current mode is kept. The list becomes empty if the current mode was not already
                // supported.
                if (currPrinter == MachineType.Eight_Slots)
                {
                    if (!isAfterLongShutdown)
                        supportedModes = supportedModes.FindAll(e => e == currMode);
                }
            }

            var haspFeature = materialsLicenseApi.GetLicensedHaspFeatureList();
            // The HASP feature list is joined as comma-separated text before the comparison below.
            // A list with two or more features therefore never equals one of the single values
            // there.
            var features = ToCsv(haspFeature);
            var modesToBeInvisible = GetPrintModeToBeInisibile(features);
            modesToBeInvisible.ForEach(x => supportedModes.Remove(x));

            Logger.Log(LogLevel.Info, "Supported modes are " + string.Join(", ", supportedModes.Select(m => m.ToString())));

            return supportedModes.ToArray();
        }

        private static List<WorkingMode> GetPrintModeToBeInisibile(string haspFeature)
        {
            var result = new List<WorkingMode>();

            // Compares the whole joined string, so the QME modes are hidden only when the feature
            // list holds exactly one of these three values.
            if (haspFeature == "2631" || haspFeature == "2830" || haspFeature == "2733")
            {
                Logger.Log(LogLevel.Info, $"Added modes to be invisible {WorkingMode.Dualjetting_QME_SL_Mode}, {WorkingMode.TriJetting_QME_SL_Mode}, {WorkingMode.Tri_QME_SL_Mode}");
                result.AddRange(new WorkingMode[] { WorkingMode.Dualjetting_QME_SL_Mode, WorkingMode.TriJetting_QME_SL_Mode, WorkingMode.Tri_QME_SL_Mode });
            }
            return result;
        }

        /// <summary>
        /// Writes the database parameters that follow the print mode and the channels' materials:
        /// the print block temperature, model fan duties and build minimum fan duty take the highest
        /// material value; each channel's PWM comes from its own material.
        /// </summary>
        public static void SetPrintModeDependentDbParameters(string logPrefix, IModeMaterialData[] modeMaterialData,
            IParameterManager parameterManager, IMachineConfiguration machineConfiguration)
        {
            // Null entries are dropped before taking the maxima. If every entry is null, or the
            // array is empty, nothing is written.
            var data = modeMaterialData.Where(m => m != null).ToArray();
            if (data.Length == 0)
            {
                Logger.Log(LogLevel.Error, $"{logPrefix}no mode material data; print mode parameters not set");
                return;
            }

            var values = new List<(ParameterIDs Id, int Value)>
            {
                (ParameterIDs.PrintBlocksTemperature, data.Max(m => m.PrintblockMillidegC)),
                (ParameterIDs.FansModelFanDuty1Swath, data.Max(m => m.ModelFanDuty1Swath)),
                (ParameterIDs.FansModelFanDuty2Swath, data.Max(m => m.ModelFanDuty2Swath)),
                (ParameterIDs.FansModelFanDuty3Swath, data.Max(m => m.ModelFanDuty3Swath)),
                (ParameterIDs.TemperatureBuildMinFanDuty, data.Max(m => m.BuildMinFanDuty))
            };
            var pwmIds = new[] { ParameterIDs.PWMChannel0, ParameterIDs.PWMChannel1, ParameterIDs.PWMChannel2, ParameterIDs.PWMChannel3, ParameterIDs.PWMChannel4, ParameterIDs.PWMChannel5 };
            // The channel count is capped by the machine channels, the data length and the six PWM
            // IDs. Indexing the original array keeps a null entry from shifting later channels
            // onto the wrong PWM ID.
            for (var channel = 0; channel < Math.Min(machineConfiguration.NumberOfChannels, Math.Min(modeMaterialData.Length, pwmIds.Length)); channel++)
            {
                var material = modeMaterialData[channel];
                if (material != null)
                    values.Add((pwmIds[channel], new[] { material.PWMCh0, material.PWMCh1, material.PWMCh2, material.PWMCh3, material.PWMCh4, material.PWMCh5 }[channel]));
            }

            // Values are written in list order: the shared maxima first, then the per-channel PWM
            // values. Each write is logged with the prefix.
            foreach (var (id, value) in values)
            {
                parameterManager.SetValue(id, value);
                Logger.Log(LogLevel.Info, $"{logPrefix}{id} = {value}");
            }
        }

        public static string ToCsv(uint[] array)
        {
            // A null array passes through the null-conditional operators as null and ends up as an
            // empty string. For example, [3, 7] gives "3, 7".
            return ToCsv(array?.Select(x => x.ToString())?.ToArray());
        }

        public static string ToCsv(string[] array)
        {
            if (array == null) return string.Empty;

            return string.Join(", ", array);
        }

        /// <summary>
        /// Matches the name exactly and case-sensitively against the enum member names, returning
        /// the first match, or null when none matches.
        /// </summary>
        public static WorkingMode? GetPrintModeEnumFromName(string printModeName)
        {
            var possibleWorkingModes = Enum.GetValues(typeof(WorkingMode));

            WorkingMode? ret = null;
            foreach (WorkingMode mode in possibleWorkingModes)
            {
                if (printModeName.Equals(mode.ToString()))
                {
                    ret = mode;
                    break;
                }
            }

            return ret;
        }
    }
}
