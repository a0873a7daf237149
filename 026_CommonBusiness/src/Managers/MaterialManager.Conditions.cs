/*
 * Answers questions about cartridges, channels and bays for one part of the material manager, and
 * rebuilds which cartridges each channel holds from the machine configuration. Most checks read
 * the per-channel cartridge lists filled by SetCartridgesToChannelsByMode or
 * SetIntendedCartridgesToChannelsByIntendedMode, and use the intended lists while IsInMrw is true,
 * so those setters must run before the checks give meaningful answers. Error lookups walk three
 * error tables in a fixed order (cartridge, cartridge channel-level, channel) and map a matching
 * error code back to channel numbers through the mode's cartridge-to-channel definition. Several
 * aggregates log their per-item flags at debug level before combining them with All or Any.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Builders;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Printer;
using Common.Business.Interfaces.Stacks;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Models;
using Common.DataAccess.Interfaces;
using Common.Hardware.Enums.Channel;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Dispatchers;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.UniLogger;
using Common.Utilities;
using Common.Utilities.Models;
using MaterialsLicenseApiWrapper;
using MtconnectHandler.Business.Models;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Monads;
using Jaldetia.Devices.Models;
using NtClientInfo;
using StudioApi.API;


namespace Common.Business.Managers
{
    public partial class MaterialManager : ManagerBase, IMaterialManager, IPrinterStatusClient, IPrinterComponentClient , IChannelsManager
    {
        public bool IsDongleGeneric()
        {
            // A null license list leaves the last known state unchanged, so callers get the cached
            // _isCurDongleGeneric instead of a false negative when no license API is available.
            var genericLicenses = _materialsLicenseApi?.GetLicensedHaspFeatureList();
            if (genericLicenses == null)
                return _isCurDongleGeneric;


            // The generic feature ID comes from a parameter and is cast to uint so it can be
            // compared with the HASP feature list entries.
            var feature = (uint)_parameterManager.GetIntegerValue(_machineConfiguration.GenericFeatureID, false);
            var isDongleGeneric = genericLicenses.Contains(feature);
            // Returning early when nothing changed means the error below is raised once per
            // transition to generic, not on every poll; for example false then true then true
            // raises a single DongleIsGeneric error.
            if (_isCurDongleGeneric == isDongleGeneric)
            {
                return _isCurDongleGeneric;
            }

            _isCurDongleGeneric = isDongleGeneric;

            // Only the change into the generic state reports an error; a change back to
            // non-generic just updates the cache silently.
            if (_isCurDongleGeneric)
            {
                Logger.Log(LogLevel.Debug, "No license applied to dongle;");
                _errorManager.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.DongleIsGeneric.Code));
            }

            return _isCurDongleGeneric;
        }

        public void SetCartridgesToChannelsByMode()
        {
            // The mode definition is indexed by channel, and each entry lists cartridge numbers
            // that are used as indices into _materials.
            var cartridgeListByModeDef = _machineConfiguration.GetCartridgeListByMode(_workingMode);
            // A missing definition is only logged; the loop below still runs, so every channel
            // ends up with an empty cartridge list.
            if (cartridgeListByModeDef == null)
            {
                Logger.Log(LogLevel.Error,
                    "_machineConfiguration.GetCartridgeListByMode for mode " + _workingMode + " is null");
            }

            for (var channelIndex = 0; channelIndex < _channelCount; channelIndex++)
            {
                // A fresh list is built and then assigned whole, so readers of
                // ChannelChannelCartridgesInfo never see a half-filled list.
                var newCartridgeList = new List<ICartridgeInfo>();
                cartridgeListByModeDef?[channelIndex].ForEach((cartridge) =>
                {
                    newCartridgeList.Add(_materials[(int)cartridge].CartridgeInfo);
                });
                _channels[channelIndex].ChannelCartridgesInfo = newCartridgeList;
            }
        }

        private void SetIntendedCartridgesToChannelsByIntendedMode()
        {
            // Same mapping as SetCartridgesToChannelsByMode, but driven by the working mode the
            // MRW manager intends to switch to, and written to the intended lists that the bay and
            // channel checks read while IsInMrw is true.
            var cartridgeListByIntendedModeDef =
                _machineConfiguration.GetCartridgeListByMode(_mrwManager.IntendedWorkingMode);
            // As with the current-mode version, a null definition leaves each channel's intended
            // list empty rather than stopping the loop.
            if (cartridgeListByIntendedModeDef == null)
            {
                Logger.Log(LogLevel.Error,
                    "_machineConfiguration.GetCartridgeListByMode for Intended mode " + _mrwManager.IntendedWorkingMode +
                    " is null");
            }

            for (var channelIndex = 0; channelIndex < _channelCount; channelIndex++)
            {
                var newCartridgeList = new List<ICartridgeInfo>();
                cartridgeListByIntendedModeDef?[channelIndex].ForEach((cartridge) =>
                {
                    newCartridgeList.Add(_materials[(int)cartridge].CartridgeInfo);
                });
                _channels[channelIndex].IntendedChannelCartridgesInfo = newCartridgeList;
            }
        }

        public IStateMachine StateMachine
        {
            get;
            set;
        }


        public List<TContainerInfo> GetLoadedModelTContainerInfo()
        {
            // Builds one entry per non-support (model) channel, in channel order, indexed by the
            // channel number itself.
            var containerInfoList = new List<TContainerInfo>();
            for (int channel = 0; channel < ChannelCount; channel++)
            {
                if (!IsExpectedMaterialSupport(channel))
                {
                    // The total weight is divided by 1000 before it goes into the container info;
                    // with integer weights this truncates, so 2500 becomes 2.
                    var tModelContainerInfo = new TContainerInfo(IsModelCartridgeInChannel(channel),
                        GetModelMaterialTotalWeight(channel) / 1000, GetExpectedMaterialName(channel), channel)
                    {
                        RelatedCartridges = _channels[channel].RelatedCartridgesInTransitionInfoListForQt
                    };
                    containerInfoList.Add(tModelContainerInfo);
                }
            }

            return containerInfoList;
        }

        public List<TContainerInfo> GetLoadedSupportTContainerInfo()
        {
            // Support weights and validity are indexed by a separate support counter rather than
            // by channel.
            var containerInfoList = new List<TContainerInfo>();
            // supportIndex counts only support channels; if channels 1 and 3 expect support, they
            // are queried as support 0 and support 1.
            int supportIndex = 0;
            for (int channel = 0; channel < ChannelCount; channel++)
            {
                if (IsExpectedMaterialSupport(channel))
                {
                    var tSupportContainerInfo = new TContainerInfo(IsSupportMaterialValid(supportIndex),
                        GetSupportMaterialTotalWeight(supportIndex) / 1000, GetExpectedMaterialName(channel), channel)
                    {
                        RelatedCartridges = _channels[channel].RelatedCartridgesInTransitionInfoListForQt
                    };
                    containerInfoList.Add(tSupportContainerInfo);
                    // Incremented only after a support channel is added, keeping support indices
                    // dense and in channel order.
                    supportIndex++;
                }
            }
            return containerInfoList;
        }

        public List<TCartridgeInfo> GetLoadedTCartridgeInfoList()
        {
            var tCartridgeInfoList = new List<TCartridgeInfo>();
            var cartridgesInfo = GetCartridgeInfo();
            // Titles are taken from the current working mode and matched to cartridges by
            // cartridge index.
            var titleList = _machineConfiguration.GetCartridgeTitleListByMode(_workingMode);

            // Returns an empty list, never null, when no cartridge data is available.
            if (cartridgesInfo?.Cartridges == null) return tCartridgeInfoList;

            foreach (var cInfo in cartridgesInfo.Cartridges)
            {
                // Weights are divided by 1000 with integer division, so an InitialWeightMg of 3999
                // is reported as 3.
                var tCartridgeInfo = new TCartridgeInfo(cInfo.CartridgeIndex,
                    cInfo.CartridgeStatus.ToString(),
                    cInfo.LicenseName ?? string.Empty,
                    cInfo.NetWeightMg / 1000,
                    cInfo.InitialWeightMg / 1000,
                    cInfo.ExpirationDate.ToString("dddd, dd MMMM yyyy") ?? string.Empty,
                    cInfo.BatchNumber ?? string.Empty,
                    cInfo.SerialNumber ?? string.Empty,
                    titleList.ElementAtOrDefault(cInfo.CartridgeIndex) ?? string.Empty);
                tCartridgeInfoList.Add(tCartridgeInfo);
            }

            return tCartridgeInfoList;
        }


        /// <summary>
        /// Returns true as soon as the code is found in any of the three tables, checked in the
        /// order cartridge errors, cartridge channel-level errors, then channel errors.
        /// </summary>
        public bool IsCartridgeError(UInt32 errorCode)
        {
            // Null error arrays in a table are skipped rather than treated as a match or a
            // failure.
            if (AllCartridgesErrors.Any(cartridgeErrors =>
                cartridgeErrors != null && cartridgeErrors.Any(error => error.Code == errorCode)))
            {
                return true;
            }

            if (AllCartridgesChannelLevelErrors.Any(cartridgeErrors =>
                cartridgeErrors != null && cartridgeErrors.Any(error => error.Code == errorCode)))
            {
                return true;
            }

            return AllChannelsErrors.Any(channelErrors =>
                channelErrors != null && channelErrors.Any(error => error.Code == errorCode));
        }

        /// <summary>
        /// Each access rebuilds the list from the table, and leaves out the entry whose error array
        /// is CartridgeLcNotCalibrated, so that entry is never seen by IsCartridgeError or
        /// GetChannelFromErrorCode.
        /// </summary>
        public IList<Error[]> AllCartridgesErrors =>
            _cartridgesErrorsTable.Values.Select(cartridgeAlertRef => cartridgeAlertRef._errors)
                .Where(errors => errors != CycloneErrorsAlerts.CartridgeLcNotCalibrated).ToList();

        /// <summary>
        /// Also rebuilt on every access; the position of an error within each array is taken to be
        /// the channel number by GetChannelFromErrorCode.
        /// </summary>
        public IList<Error[]> AllChannelsErrors =>
            _channelsErrorsTable.Values.Select(channelAlertRef => channelAlertRef._errors).ToList();

        /// <summary>
        /// Holds cartridge errors raised at channel level; positions within each array are
        /// cartridge indices mapped to channels through the mode definition.
        /// </summary>
        public IList<Error[]> AllCartridgesChannelLevelErrors =>
            _cartridgesChannelLevelErrorsTable.Values.Select(cartridgeAlertRef => cartridgeAlertRef._errors).ToList();


        public bool IsChannelUsable(int channel)
        {
            // An out-of-range channel is reported as not usable instead of throwing.
            if (channel < 0 || channel >= _channelCount) return false;

            return _channels[channel].IsChannelUsable;
        }

        public int GetActiveCartridgeIndex(int channel)
        {
            // Returns -1 for an out-of-range channel or for the ContainerError and
            // NoCartridgesFound states; any other state is returned as its numeric enum value.
            if (channel < 0 || channel >= _channelCount ||
                _activeCartridge[channel] == ActiveCartridgeInChannel.ContainerError ||
                _activeCartridge[channel] == ActiveCartridgeInChannel.NoCartridgesFound)
                return -1;

            return (int)_activeCartridge[channel];
        }

        /// <summary>
        /// Returns an array of channel numbers for the first table entry that contains the code, or
        /// null when no table has it.
        /// </summary>
        public int[] GetChannelFromErrorCode(UInt32 errorCode)
        {
            // On Bay machines the cartridge error arrays are laid out channel by channel, BayCount
            // entries per channel, so the matching slot decides the channel directly.
            if (_machineConfiguration.MachineType == MachineType.Bay)
            {
                foreach (var cartridgeErrors in AllCartridgesErrors)
                {
                    if (cartridgeErrors == null)
                    {
                        continue;
                    }

                    for (var bayIndx = 0; bayIndx < BayCount; bayIndx++)
                    for (var channeIndx = 0; channeIndx < ChannelCount; channeIndx++)
                    {
                        // With BayCount 2, channel 1 bay 0 is slot 1 * 2 + 0 = 2, and a match
                        // there returns channel 1.
                        var index = channeIndx * BayCount + bayIndx;
                        if (cartridgeErrors[index].Code == errorCode)
                            return new[] { channeIndx };
                    }
                }
            }
            else
            {
                // On other machines the cartridge index of the match is translated to one or more
                // channels through the mode definition; a cartridge shared by several channels
                // returns them all.
                var cartridgeChannel = FindChannelFromErrorCodeInCartridgesErrors(errorCode, AllCartridgesErrors);
                if (cartridgeChannel != null && cartridgeChannel.Length != 0) return cartridgeChannel;

                // Channel-level cartridge errors are searched only when the plain cartridge errors
                // gave nothing.
                var cartridgeChannelLevel =
                    FindChannelFromErrorCodeInCartridgesErrors(errorCode, AllCartridgesChannelLevelErrors);
                if (cartridgeChannelLevel != null && cartridgeChannelLevel.Length != 0) return cartridgeChannelLevel;
            }

            // Channel errors are the last resort; here the array position is the channel number
            // itself.
            foreach (var channelErrors in AllChannelsErrors)
            {
                if (channelErrors == null)
                {
                    continue;
                }

                for (var channeIndx = 0; channeIndx < channelErrors.Count(); channeIndx++)
                {
                    if (channelErrors[channeIndx].Code == errorCode)
                        return new[] { channeIndx };
                }
            }

            return null;
        }
        /// <summary>
        /// Stops at the first array slot whose code matches and returns that cartridge's channels;
        /// a missing mode mapping or an index past the mapping ends the search with null instead of
        /// trying later arrays.
        /// </summary>
        private int[] FindChannelFromErrorCodeInCartridgesErrors(UInt32 errorCode, IList<Error[]> allCartridgesErrors)
        {
            foreach (var cartridgesErrors in allCartridgesErrors)
            {
                if (cartridgesErrors == null)
                {
                    continue;
                }

                for (var cartridgeIndx = 0; cartridgeIndx < cartridgesErrors.Count(); cartridgeIndx++)
                {
                    if (cartridgesErrors[cartridgeIndx].Code == errorCode)
                    {
                        // While in MRW the intended mode is used, so the error maps onto the
                        // cartridge layout being switched to.
                        var modeToCheck = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
                        var modeCartridgesToChennelsListDef = _machineConfiguration.GetCartridgeToChannelsListByMode(modeToCheck);
                        if (modeCartridgesToChennelsListDef == null)
                        {
                            Logger.Log(LogLevel.Error,
                                "_machineConfiguration.GetCartridgeToChannelsListByMode for mode " + modeToCheck +
                                " is null");
                            return null;
                        }
                        // The cartridge index must fall inside the mode's list; for a list of 4
                        // entries, cartridge index 4 is logged and gives null.
                        if (cartridgeIndx < modeCartridgesToChennelsListDef.Count)
                            return modeCartridgesToChennelsListDef[cartridgeIndx].ToArray();

                        Logger.Log(LogLevel.Error, $"cartridgeIndex = {cartridgeIndx} is not less than cartridges list size defined in MachineConfiguration = {modeCartridgesToChennelsListDef.Count}");       
                        return null;
                        
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The scale properties below pass straight through to the scale wrapper instance held by
        /// the manager.
        /// </summary>
        public IScaleWrapper ScaleWrapper
        {
            get => _scaleWrapper;
        }

        public bool ScaleIsConnected
        {
            get => _scaleWrapper.IsConnected;
        }

        public bool ScaleCableIsConnected
        {
            get => _scaleWrapper.IsCableConnected;
        }

        public bool AllCartridgesPresent
        {
            get
            {
                // Covers every cartridge across all channels, not just the ones mapped in the
                // current mode; with zero cartridges All returns true.
                bool[] present = new bool[_cartridgeCount];
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    present[i] = _materials[i].CartridgeInfo.Present;
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", present));
                return present.All(x => x);
            }
        }

        public bool AnyCartridgesPresent
        {
            get
            {
                // Stops at the first present cartridge; with zero cartridges the answer is false.
                for (int i = 0; i < _cartridgeCount; i++)
                    if (_materials[i].CartridgeInfo.Present)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Bay index 0 is the first cartridge position in each channel's list, and bay index 1 is
        /// the second.
        /// </summary>
        public bool AllUpperBayCartridgesPresent
        {
            get => AllBayIndexCartridgesPresent(0);
        }

        public bool AllUpperBayCartridgesEnabled
        {
            get => AllBayIndexCartridgesEnabled(0);
        }

        public bool AllLowerBayCartridgesEnabled
        {
            get => AllBayIndexCartridgesEnabled(1);
        }

        public bool AllLowerBayCartridgesPresent
        {
            get => AllBayIndexCartridgesPresent(1);
        }

        public bool AllCartridgesNotPresent
        {
            get
            {
                // True only when every cartridge reports not present; zero cartridges gives true.
                bool[] notPresent = new bool[_cartridgeCount];
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    notPresent[i] = !_materials[i].CartridgeInfo.Present;
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", notPresent));
                return notPresent.All(x => x);
            }
        }

        public bool AllUpperBayCartridgesNotPresent
        {
            get => AllBayIndexCartridgesNotPresent(0);
        }

        public bool AllLowerBayCartridgesNotPresent
        {
            get => AllBayIndexCartridgesNotPresent(1);
        }

        /// <summary>
        /// The argument is a position within each channel's cartridge list, read from the intended
        /// lists while in MRW.
        /// </summary>
        public bool AllBayIndexCartridgesPresent(int channelCartridgeIndex)
        {
            bool[] present = new bool[_channelCount];
            for (int i = 0; i < _channelCount; i++)
            {
                var channelCartridgesInfo = IsInMrw
                    ? _channels[i].IntendedChannelCartridgesInfo
                    : _channels[i].ChannelCartridgesInfo;

                // A channel with no cartridge at that position counts as present, so it cannot
                // block the result; a channel holding one cartridge passes a check for position 1.
                if (channelCartridgeIndex < channelCartridgesInfo.Count)
                {
                    present[i] = channelCartridgesInfo[channelCartridgeIndex].Present;
                }
                else
                {
                    present[i] = true;
                }
            }

            Logger.Log(LogLevel.Debug, String.Join(", ", present));
            return present.All(x => x);
        }

        public bool AllBayIndexCartridgesEnabled(int channelCartridgeIndex)
        {
            bool[] enabled = new bool[_channelCount];
            for (int i = 0; i < _channelCount; i++)
            {
                var channelCartridgesInfo = IsInMrw
                    ? _channels[i].IntendedChannelCartridgesInfo
                    : _channels[i].ChannelCartridgesInfo;
                // As with presence, a missing cartridge at this position counts as enabled.
                if (channelCartridgeIndex < channelCartridgesInfo.Count)
                {
                    enabled[i] = channelCartridgesInfo[channelCartridgeIndex].Enabled;
                }
                else
                {
                    enabled[i] = true;
                }
            }

            Logger.Log(LogLevel.Debug, String.Join(", ", enabled));
            return enabled.All(x => x);
        }


        public bool AllBayIndexCartridgesNotPresent(int channelCartridgeIndex)
        {
            bool[] notPresent = new bool[_channelCount];
            for (int i = 0; i < _channelCount; i++)
            {
                var channelCartridgesInfo = IsInMrw
                    ? _channels[i].IntendedChannelCartridgesInfo
                    : _channels[i].ChannelCartridgesInfo;
                // A channel without a cartridge at this position counts as not present, so the
                // result reflects only the channels that have one.
                if (channelCartridgeIndex < channelCartridgesInfo.Count)
                {
                    notPresent[i] = !channelCartridgesInfo[channelCartridgeIndex].Present;
                }
                else
                {
                    notPresent[i] = true;
                }
            }

            Logger.Log(LogLevel.Debug, String.Join(", ", notPresent));
            return notPresent.All(x => x);
        }


        public bool AllCartridgesExpectedMaterialCleanser
        {
            get
            {
                // Checks the expected material configured for each channel, not the cartridge
                // actually inserted, and returns false at the first channel whose expected license
                // is not a cleanser.
                for (int i = 0; i < _channelCount; i++)
                {
                    var channelExpectedMaterialLicense = _parameterManager
                        .GetMaterialById(_parameterManager?.GetIntegerValue(_expectedMaterials[i], true) ?? -1)
                        .LicenseName;
                    if (!IsCleanser(channelExpectedMaterialLicense))
                    {
                        Logger.Log(LogLevel.Debug,
                            $"Channel {i} has expected {channelExpectedMaterialLicense} instead of cleanser");
                        return false;
                    }
                }

                // Reached only when every channel expects cleanser; with zero channels this
                // returns true.
                Logger.Log(LogLevel.Debug, "All Cartridges Expected Material Cleanser!");
                return true;
            }
        }

        public bool IsCurrentHOWChannelLoadedWithToughMaterial
        {
            get
            {
                // The channel under test comes from the print manager's wet HOW data, not from a
                // parameter.
                var currentChannel = PrintManager.WetHOWData.CurrentChannel;
     
                return IsToughMaterialLoadedInChannel(currentChannel);
            }
        }

        public bool AllCartridgesExpectedMaterialNotCleanser
        {
            get
            {
                // Mirror of the cleanser check: fails at the first channel whose expected material
                // is a cleanser.
                for (int i = 0; i < _channelCount; i++)
                {
                    var channelExpectedMaterialLicense = _parameterManager
                        .GetMaterialById(_parameterManager?.GetIntegerValue(_expectedMaterials[i], true) ?? -1)
                        .LicenseName;
                    if (IsCleanser(channelExpectedMaterialLicense))
                    {
                        Logger.Log(LogLevel.Debug, $"Channel {i} has expected Cleanser");
                        return false;
                    }
                }

                Logger.Log(LogLevel.Debug, "All Cartridges Expected Material Not Cleanser!");
                return true;
            }
        }

        public bool AllChannelsEnabled
        {
            get
            {
                // ChannelsEnabled supplies one flag per channel; the result is true only if all
                // are set.
                var enabled = ChannelsEnabled;
                Logger.Log(LogLevel.Debug, String.Join(", ", enabled));
                return enabled.All(x => x);
            }
        }

        public bool AllChannelsCalibrated
        {
            get
            {
                var calibrated = new bool[_channelCount];
                for (int i = 0; i < _channelCount; i++)
                {
                    // Reads the intended cartridge lists while in MRW, like the bay checks.
                    var channelCartridgesInfo = IsInMrw ? _channels[i].IntendedChannelCartridgesInfo
                                                       : _channels[i].ChannelCartridgesInfo;
                    var channelCalibrated = false;

                    // A channel counts as calibrated when at least one of its cartridges is
                    // calibrated; a channel with an empty list counts as not calibrated and makes
                    // the result false.
                    if (channelCartridgesInfo.Any(c => c.IsCalibrated))
                    {
                        channelCalibrated = true;
                    }

                    calibrated[i] = channelCalibrated;
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", calibrated));
                return calibrated.All(x => x);
            }
        }

        public bool AnyLoadCellDisconnectedChannel
        {
            get
            {
                var loadCellDisconnected = new bool[_channelCount];
                for (int i = 0; i < _channelCount; i++)
                {
                    var channelCartridgesInfo = IsInMrw ? _channels[i].IntendedChannelCartridgesInfo
                                                       : _channels[i].ChannelCartridgesInfo;
                    // A channel is flagged only when no cartridge in it has a connected load cell;
                    // an empty list is also flagged, since Any over nothing is false.
                    loadCellDisconnected[i] =
                        !channelCartridgesInfo.Any(c => !c.IsLoadCellDisconnected);
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", loadCellDisconnected));
                // Flags two channels as [false, true] and returns true, because one channel has
                // every load cell disconnected.
                return loadCellDisconnected.Any(x => x);
            }
        }

        public bool AnyCartridgeLoadCellDisconnected
        {
            get
            {
                // Looks at every cartridge individually, so one disconnected load cell is enough,
                // unlike the per-channel check above.
                var loadCellDisconnected = new bool[_cartridgeCount];
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    loadCellDisconnected[i] = _materials[i].CartridgeInfo.IsLoadCellDisconnected;
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", loadCellDisconnected));
                return loadCellDisconnected.Any(x => x);
            }
        }

        public bool AllCartridgesCleanser
        {
            get
            {
                bool[] cleanser = new bool[_cartridgeCount];
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    // A cartridge counts as cleanser when its material ID equals _cleanserId.
                    cleanser[i] = _materials[i].CartridgeInfo.Id == _cleanserId;
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", cleanser));
                return cleanser.All(x => x);
            }
        }

        public bool AllUpperBayCartridgesCleanser
        {
            get => AllBayIndexCartridgesCleanser(0);
        }

        public bool AllLowerBayCartridgesCleanser
        {
            get => AllBayIndexCartridgesCleanser(1);
        }

        public bool AllBayIndexCartridgesCleanser(int channelCartridgeIndex)
        {
            bool[] cleanser = new bool[_channelCount];
            for (int i = 0; i < _channelCount; i++)
            {
                var channelCartridgesInfo = IsInMrw ? _channels[i].IntendedChannelCartridgesInfo
                                                   : _channels[i].ChannelCartridgesInfo;
                // A channel without a cartridge at this position counts as cleanser, so it does
                // not block the bay result.
                if (channelCartridgeIndex < channelCartridgesInfo.Count)
                {
                    cleanser[i] = channelCartridgesInfo[channelCartridgeIndex].Id == _cleanserId;
                }
                else
                {
                    cleanser[i] = true;
                }
            }

            Logger.Log(LogLevel.Debug, String.Join(", ", cleanser));
            return cleanser.All(x => x);
        }

        public bool AllCartridgesNotCleanser
        {
            get
            {
                bool[] notCleanser = new bool[_cartridgeCount];
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    // True only when no cartridge carries the cleanser ID; zero cartridges gives
                    // true.
                    notCleanser[i] = !(_materials[i].CartridgeInfo.Id == _cleanserId);
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", notCleanser));
                return notCleanser.All(x => x);
            }
        }

        public bool AllChannelsNetWeightForWizard { get; private set; }
        
        /// <summary>
        /// Sums the net weight of the enabled cartridges in each channel of the current mode and
        /// requires every channel to exceed the given amount.
        /// </summary>
        private bool AllChannelsNetWeight(int weightMgNeeded)
        {
            var cartridgeListByModeDef = _machineConfiguration.GetCartridgeListByMode(_workingMode);
            if (cartridgeListByModeDef == null)
            {
                Logger.Log(LogLevel.Error,
                    "_machineConfiguration.GetCartridgeListByMode for mode " + _workingMode + " is null ");
                // Without a mode definition the check fails outright rather than passing by
                // default.
                return false;
            }

            var hasEnoughtWeight = new bool[_channelCount];
            for (int i = 0; i < _channelCount; i++)
            {
                int materialAmount = 0;
                cartridgeListByModeDef[i].ForEach((cartridge) =>
                {
                    var cartridgeInfo = _materials[(int)cartridge].CartridgeInfo;
                    // Disabled cartridges add nothing to the channel's total.
                    if (cartridgeInfo.Enabled)
                    {
                        materialAmount += cartridgeInfo.NetWeightMg;
                    }
                });
                // The comparison is strict: cartridges of 300 and 200 in one channel give 500,
                // which passes a need of 499 but not of 500.
                hasEnoughtWeight[i] = materialAmount > weightMgNeeded;
            }
            Logger.Log(LogLevel.Debug, $"{string.Join(", ", hasEnoughtWeight)} , weightMgNeeded: {weightMgNeeded}");
            return hasEnoughtWeight.All(x => x);
        }


        public bool AllChannelsNetWeightForPreheaterFlush
        {
            get
            {
                // The value read from the parameter is passed unchanged as the weight the summed
                // NetWeightMg values must exceed.
                int weightMgNeeded = _parameterManager.GetIntegerValue(ParameterIDs.ChannelPurgeExpectedMaterialPercentage, false);
                return AllChannelsNetWeight(weightMgNeeded);
            }
        }

        public bool AllChannelsNetWeightForBIT
        {
            get
            {
                // Same check as the preheater flush, using the cleaner purge parameter as the
                // threshold.
                int weightMgNeeded = _parameterManager.GetIntegerValue(ParameterIDs.ChannelPurgeCleanerPercentage, false);
                return AllChannelsNetWeight(weightMgNeeded);
            }
        }

        public bool AllChannelsUsable
        {
            get
            {
                // Each item from Channels fills the next slot, so Channels must yield no more than
                // _channelCount items; with fewer, the unfilled slots stay false and the result is
                // false.
                var isChannelsUsable = new bool[_channelCount];
                var index = 0;
                foreach (var channel in Channels)
                {
                    isChannelsUsable[index++] = channel.IsChannelUsable;
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", isChannelsUsable));
                return isChannelsUsable.All(x => x);
                
            }
        }
        

        public bool AllPrinterBaysEnabled
        {
            get
            {
                // Uses each channel's AllChannelCartridgesEnabled flag; unfilled slots stay false,
                // as in AllChannelsUsable.
                var isBaysEnabled = new bool[_channelCount];
                var index = 0;
                foreach (var channel in Channels)
                {
                    isBaysEnabled[index++] = channel.AllChannelCartridgesEnabled;
                }

                Logger.Log(LogLevel.Debug, String.Join(", ", isBaysEnabled));
                return isBaysEnabled.All(x => x);
            }
        }

        private IParameter[] GetLsFullThresholdCountsArr()
        {
            // Builds one full-scale load-cell parameter per channel slot up to _channelMaxCount,
            // each read from its own channel parameter ID.
            IParameter[] channelMaxLoadCellLevel = new IParameter[_channelMaxCount];
            for (int i = 0; i < _channelMaxCount; i++)
            {
                // Only slots 0 to 5 have a parameter ID; any slot beyond 5 is left null in the
                // returned array.
                switch (i)
                {
                    case 0:
                        channelMaxLoadCellLevel[0] = _parameterManager.GetParameter(ParameterIDs.Channel0LoadCellFullCounts, false);
                        break;
                    case 1:
                        channelMaxLoadCellLevel[1] =	_parameterManager.GetParameter(ParameterIDs.Channel1LoadCellFullCounts, false);
                        break;
                    case 2:
                        channelMaxLoadCellLevel[2] =	_parameterManager.GetParameter(ParameterIDs.Channel2LoadCellFullCounts, false);
                        break;
                    case 3:
                        channelMaxLoadCellLevel[3] =  _parameterManager.GetParameter(ParameterIDs.Channel3LoadCellFullCounts, false);
                        break;
                    case 4:
                        channelMaxLoadCellLevel[4] =	_parameterManager.GetParameter(ParameterIDs.Channel4LoadCellFullCounts, false);
                        break;
                    case 5:
                        channelMaxLoadCellLevel[5] =	_parameterManager.GetParameter(ParameterIDs.Channel5LoadCellFullCounts, false);
                        break;
                }
            }
            return channelMaxLoadCellLevel;
        }
    }
}
