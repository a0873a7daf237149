using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Common.Business.Models
{
    /// <summary>
    /// Virtual Channel Configuration Model
    /// </summary>
    public class VirtualChannelConfiguration : IVirtualChannelConfiguration
    {
        private readonly IParameterManager _parameterManager;
        private readonly IMachineConfiguration _machineConfiguration;

        private readonly float _almostEmptyCartridgeWeight;

        private bool _newConfigurationLoaded;

        /// <summary>
        /// An event handler for MaterialToHeadMap changed event
        /// </summary>
        public event EventHandler<MaterialToHeadMapEventArgs> MaterialToHeadMapChanged;

        /// <summary>
        /// Material to head map array
        /// </summary>
        public int[] MaterialToHeadMap { get; set; }

        /// <summary>
        /// Virtual Channels List
        /// </summary>
        public List<IVirtualChannelEntry> VirtualChannelsList { get; set; }

        /// <summary>
        /// Creates an instance of VirtualChannelConfiguration
        /// </summary>
        /// <param name="parameterManager">Parameter Manager instance</param>
        /// <param name="machineConfiguration">Machine Configuration instance</param>
        public VirtualChannelConfiguration(IParameterManager parameterManager, IMachineConfiguration machineConfiguration)
        {
            _parameterManager = parameterManager ?? throw new ArgumentNullException(nameof(parameterManager));
            _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));

            // The parameter is multiplied by 1000 to match the milligram weights it is compared
            // with; a parameter of 2.5 gives 2500 mg.
            _almostEmptyCartridgeWeight = _parameterManager.GetFloatValue(ParameterIDs.CartridgeThresholdWeightMidCycleChange) * 1000;

            // Starts true so the first DetermineActiveChannels call always recalculates, raises
            // the map event and logs the full list, even when nothing looks dirty.
            _newConfigurationLoaded = true;
        }

        /// <summary>
        /// Set virtual channel configuration.
        /// </summary>
        /// <param name="configuration">Virtual Channels Configuration list.</param>
        /// <param name="isSaveNeeded">Indicates if the configuration needs to be saved into persistance.</param>
        public bool SetConfiguration(List<IVirtualChannelInfo> configuration, bool isSaveNeeded)
        {
            if (configuration == null)
            {
                return false;
            }

            var virtualChannelList = new List<IVirtualChannelEntry>();

            Logger.Log(LogLevel.Trace, "Virtual Channels configuration changed:");
            for (var i = 0; i < configuration.Count; i++)
            {
                var str = new StringBuilder($"Virtual Channel {i}:");
                // A null group is logged as an empty pair of braces; a null PrintingTogetherGroups
                // array makes Array.ForEach throw.
                Array.ForEach(configuration[i].PrintingTogetherGroups, group => str.Append($" {{{(group?.Channels == null ? string.Empty : string.Join(", ", group.Channels))}}}"));
                str.Append($", isSupport: {configuration[i].IsSupport}");
                Logger.Log(LogLevel.Trace, str.ToString());

                // Every entry starts with group 0 active until the next CalculateActiveChannels
                // call picks the real one.
                virtualChannelList.Add(new VirtualChannelEntry(new VirtualChannelInfo(configuration[i].PrintingTogetherGroups, configuration[i].IsSupport), 0));
            }

            VirtualChannelsList = virtualChannelList;

            // The map is rebuilt here without raising MaterialToHeadMapChanged; the event is only
            // raised from DetermineActiveChannels.
            CalculateMaterialToHeadMap();

            // Forces the next DetermineActiveChannels to recalculate and raise the event even if
            // no active group changes.
            _newConfigurationLoaded = true;

            if (isSaveNeeded)
            {
                SaveVirtualChannelsDefinitions();
            }

            return true;
        }

        /// <summary>
        /// Determine Active Channels.
        /// </summary>
        /// <param name="channelWeight">Channel weight (filled - empty) in milligrams.</param>
        /// <param name="channelInTransitionCounterMg">Counts the number of channels which are transitioning from one virtual channel to another</param>
        /// <param name="statuses">Channel's error statuses</param>
        public bool DetermineActiveChannels(float[] channelWeight, float[] channelInTransitionCounterMg, ChannelErrorStatus[] statuses)
        {
            if (channelWeight == null)
            {
                return false;
            }

            if (channelInTransitionCounterMg == null)
            {
                return false;
            }

            if (statuses == null)
            {
                return false;
            }

            // Once a configuration has been handled, recalculation only happens when some virtual
            // channel needs it; otherwise the method returns false and no event is raised.
            if (!_newConfigurationLoaded)
            {
                var activeChannelSupposedToBeDirty = false;

                foreach (var virtualChannelEntry in VirtualChannelsList)
                {
                    // The -1 test must come first, because indexing the groups with -1 would
                    // throw. The scan stops at the first channel that needs a recalculation.
                    if ((virtualChannelEntry.ActivePrintingTogetherGroupIndex == -1) ||
                       (virtualChannelEntry.VirtualChannelInfo.PrintingTogetherGroups[virtualChannelEntry.ActivePrintingTogetherGroupIndex].GetGroupWeight(channelWeight) < _almostEmptyCartridgeWeight))
                    {
                        // In case there is NO active channel OR the active channel is almost empty.
                        activeChannelSupposedToBeDirty = true;
                        break;
                    }

                    // Single-group channels are never recalculated for dirtiness alone, only for
                    // being empty or having no active group.
                    if ((virtualChannelEntry.VirtualChannelInfo.PrintingTogetherGroups.Count() > 1) && 
                        virtualChannelEntry.VirtualChannelInfo.PrintingTogetherGroups.Any(x => x.IsGroupDirty(channelInTransitionCounterMg)))
                    {
                        // In case virtual channel contains more than one printing together groups and at least one is dirty.
                        activeChannelSupposedToBeDirty = true;
                        break;
                    }
                }

                if (!activeChannelSupposedToBeDirty)
                {
                    return false;
                }
            }

            // The event and the flag reset happen only when the calculation reports a change, so a
            // pending new configuration stays pending while the inputs are null.
            var res = CalculateActiveChannels(channelWeight, channelInTransitionCounterMg, statuses);
            if (res)
            {
                MaterialToHeadMapChanged.RaiseEvent(this, new MaterialToHeadMapEventArgs(CalculateMaterialToHeadMap()));
                // Cleared after the event so the next call goes back to the cheaper dirty check.
                _newConfigurationLoaded = false;
            }

            return res;
        }

        /// <summary>
        /// Calculate Active Channels - Determine which one of the printing together groups for each virtual channel is "active" 
        /// (i.e. is printing and all other ones in the same virtual channel supposed to prepare in this time).
        /// </summary>
        /// <param name="channelWeight">Channel weight (filled - empty) in milligrams.</param>
        /// <param name="channelInTransitionCounterMg">Counts the number of channels which are transitioning from one virtual channel to another</param>
        /// <param name="statuses">Channel's error statuses</param>
        public bool CalculateActiveChannels(float[] channelWeight, float[] channelInTransitionCounterMg, ChannelErrorStatus[] statuses)
        {
            if (channelWeight == null)
            {
                return false;
            }

            if (channelInTransitionCounterMg == null)
            {
                return false;
            }

            if (statuses == null)
            {
                return false;
            }

            // Snapshot of every entry before any index is changed, used afterwards to detect and
            // log changes.
            var oldVirtualChannelSupport = new List<IVirtualChannelEntry>();

            foreach (var virtualChannel in VirtualChannelsList)
            {
                oldVirtualChannelSupport.Add(virtualChannel.CloneEntry());
                // Any null or empty group disables the whole virtual channel, so the branches
                // below can index groups and read their Channels without null checks.
                if ((virtualChannel.VirtualChannelInfo.PrintingTogetherGroups == null) ||
                    (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Count() == 0) ||
                    (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Any(group => ((group == null) || (group.Channels == null) || (group.Channels.Count() == 0))))) // Bug 44692: Fix bug crash when switching to next job
                { 
                    // In case Printing Together Groups list is null or empty.
                    // or ANY of the Printing Together Group in that channel list is null or empty.
                    virtualChannel.ActivePrintingTogetherGroupIndex = -1;
                }
                else if (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.All(group => group.GetGroupWeight(channelWeight) <= 0))
                {
                    // In case all the channels within the virtual channel are empty.
                    if (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Count() > 1)
                    {
                        // In case the virtual channel element contains more that one printing-together group.

                        if ((virtualChannel.ActivePrintingTogetherGroupIndex != -1) &&
                            virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[virtualChannel.ActivePrintingTogetherGroupIndex].IsGroupDirty(channelInTransitionCounterMg))
                        {
                            // In case the currently active printing-together group is dirty - do not change.
                            continue;
                        }

                        // When all groups are empty, a dirty group is preferred, so the channel
                        // keeps printing what is already flushing through.
                        if (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Any(group => group.IsGroupDirty(channelInTransitionCounterMg)))
                        {
                            int maxDirtyChannelIdx = -1;
                            // -1 marks "nothing recorded yet"; the first dirty group is always
                            // taken, and later ones only replace it with a strictly larger
                            // counter, so ties keep the lower index.
                            float maxDirtyChannelInTransitionCounterMg = -1;

                            for (var j = 0; j < virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Count(); j++)
                            {
                                // In case there is at least one dirty printing-together group in the virtual channel element.
                                if (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[j].IsGroupDirty(channelInTransitionCounterMg))
                                {
                                    // In case the current dirty printing-together group item's 'channelInTransitionCounterMg' value is greater from the one we saved before - save that index.
                                    if ((maxDirtyChannelInTransitionCounterMg == -1) || (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[j].GetMaxChannelInTransitionCounterMg(channelInTransitionCounterMg) > maxDirtyChannelInTransitionCounterMg))
                                    {
                                        maxDirtyChannelInTransitionCounterMg = virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[j].GetMaxChannelInTransitionCounterMg(channelInTransitionCounterMg);
                                        maxDirtyChannelIdx = j;
                                    }
                                }
                            }

                            // Change the active printing-together group to be the one with 'maxDirtyChannelInTransitionCounterMg' value
                            virtualChannel.ActivePrintingTogetherGroupIndex = maxDirtyChannelIdx;
                            // Skips the fallback to index 0 below.
                            continue;
                        }
                    }

                    // In case the current print together virtual channel was empty and now in the current time also the currently active channel is empty.
                    // INDEX #0 - the original approach have refused to change the currently active channel here.
                    // So it caused the printhead to lose all it's channels - which was the cause for Bug 22062.
                    virtualChannel.ActivePrintingTogetherGroupIndex = 0;
                }
                else if (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Count() > 1)
                {
                    // In case the virtual channel element contains more that one printing-together group.
                    var printingTogetherGroups = virtualChannel.VirtualChannelInfo.PrintingTogetherGroups;

                    // Four candidates ranked by the if-chain after the loop. Maximum-type trackers
                    // start at float.MinValue and minimum-type trackers at float.MaxValue, so the
                    // first qualifying group always wins its tracker.
                    int maxTransitionChannelIdx = -1; float maxTransitionChannelInTransitionCounterMg = float.MinValue;
                    int maxSupplyNotEmptyChannelIdx = -1; float maxSupplyNotEmptyChannelInTransitionCounterMg = float.MinValue;
                    int minSupplyEmptyChannelIdx = -1; float minSupplyEmptyChannelWeight = float.MaxValue;
                    int minEmptyChannelIdx = -1; float minEmptyChannelWeight = float.MaxValue;
                    for (var j = 0; j < printingTogetherGroups.Count(); j++)
                    {
                        var printingTogetherGroupWeight = printingTogetherGroups[j].GetGroupWeight(channelWeight);
                        var printingTogetherGroupInTransitionCounterMg= printingTogetherGroups[j].GetMaxChannelInTransitionCounterMg(channelInTransitionCounterMg);

                        // Empty groups never become candidates here. At least one group is
                        // non-empty in this branch, but it may still be rejected for an error.
                        if ((printingTogetherGroupWeight <= 0) && (printingTogetherGroups.Count() > 1))
                        {
                            // It is EMPTY group and the virtual channel element contains more that one printing-together group - skip it. 
                            continue;
                        }

                        // Groups in error are excluded from all four candidates, so if every
                        // non-empty group is in error the channel ends up at -1.
                        if (printingTogetherGroups[j].IsGroupInErrorState(statuses))
                        {
                            // At least one channel of the printing-together group is in error state (HiErr or LoErr) - skip it. 
                            continue;
                        }

                        // The lightest usable group is kept as the last resort, whatever its
                        // counter or threshold state.
                        if (printingTogetherGroupWeight < minEmptyChannelWeight)
                        {
                            minEmptyChannelWeight = printingTogetherGroupWeight;
                            minEmptyChannelIdx = j;
                        }

                        // Example with a 2500 mg threshold: a group weighing 3000 mg with counter
                        // 40 beats one with counter 10, and both outrank any group that is not in
                        // transition.
                        if ((printingTogetherGroupInTransitionCounterMg > 0) && (printingTogetherGroupWeight >= _almostEmptyCartridgeWeight))
                        {
                            // In case the printing-together group is 'In-Transition' and not empty - save the one with M.A.X value of 'printingTogetherGroupInTransitionCounterMg' as the one to switch to.
                            if (printingTogetherGroupInTransitionCounterMg > maxTransitionChannelInTransitionCounterMg)
                            {
                                maxTransitionChannelInTransitionCounterMg = printingTogetherGroupInTransitionCounterMg;
                                maxTransitionChannelIdx = j;
                            }
                        }
                        else if ((printingTogetherGroupInTransitionCounterMg > 0) && (printingTogetherGroupWeight < _almostEmptyCartridgeWeight))
                        {
                            // In case the printing-together group is 'In-Transition' and empty - save the one with M.A.X value of 'printingTogetherGroupInTransitionCounterMg' as a possible one to switch to.
                            if (printingTogetherGroupInTransitionCounterMg > maxSupplyNotEmptyChannelInTransitionCounterMg)
                            {
                                maxSupplyNotEmptyChannelInTransitionCounterMg = printingTogetherGroupInTransitionCounterMg;
                                maxSupplyNotEmptyChannelIdx = j;
                            }
                        }
                        else if ((printingTogetherGroupInTransitionCounterMg == 0) && (printingTogetherGroupWeight >= _almostEmptyCartridgeWeight))
                        {
                            // In case the printing-together group is not 'In-Transition' and not empty - save the one with M.I.N value of 'printingTogetherGroupWeight' as a possible one to switch to.
                            if (printingTogetherGroupWeight < minSupplyEmptyChannelWeight)
                            {
                                minSupplyEmptyChannelWeight = printingTogetherGroupWeight;
                                minSupplyEmptyChannelIdx = j;
                            }
                        }
                    }

                    // Priority order: in transition and above threshold, then idle and above
                    // threshold, then in transition and below threshold, then the lightest usable
                    // group.
                    if (maxTransitionChannelIdx != -1)
                    {
                        virtualChannel.ActivePrintingTogetherGroupIndex = maxTransitionChannelIdx;
                    }
                    else if (minSupplyEmptyChannelIdx != -1)
                    {
                        virtualChannel.ActivePrintingTogetherGroupIndex = minSupplyEmptyChannelIdx;
                    }
                    else if (maxSupplyNotEmptyChannelIdx != -1)
                    {
                        virtualChannel.ActivePrintingTogetherGroupIndex = maxSupplyNotEmptyChannelIdx;
                    }
                    else if (minEmptyChannelIdx != -1)
                    {
                        virtualChannel.ActivePrintingTogetherGroupIndex = minEmptyChannelIdx;
                    }
                    else
                    {
                        virtualChannel.ActivePrintingTogetherGroupIndex = -1;
                    }
                }
                else if (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Count() == 1)
                {
                    // In case only a single printing-together group in the channel.
                    if (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[0].IsGroupInErrorState(statuses))
                    {
                        // In case the single printing-together group is in error state - set active group to -1.
                        virtualChannel.ActivePrintingTogetherGroupIndex = -1;
                    }
                    else
                    {
                        // In case the single printing-together group is NOT in error state - set its index as the active one.
                        virtualChannel.ActivePrintingTogetherGroupIndex = 0;
                    }
                }
            }

            var isVirtualChannelChanged = IsVirtualChannelChanged(oldVirtualChannelSupport);
            // A newly loaded configuration counts as a change even if every index matches, so
            // callers still get the event once.
            if (isVirtualChannelChanged || _newConfigurationLoaded)
            {
                Logger.Log(LogLevel.Trace, $"Channels weight [mg]: {string.Join(", ", channelWeight)}");
                // The transition counters are logged only when at least one is non-zero within
                // seven-digit precision.
                if (channelInTransitionCounterMg.Any(i => !NumericExtensions.Equals7DigitPrecision(i, 0))) Logger.Log(LogLevel.Trace, $"Flushing: Channels in transition counters [mg]: {string.Join(", ", channelInTransitionCounterMg)}");

                if (_newConfigurationLoaded)
                {
                    // Log the entire 'VirtualChannelsList' - usually executed once per every 'Configuration Load'. 
                    for (var i = 0; i < oldVirtualChannelSupport.Count; i++)
                    {
                        var oldActiveIndex = oldVirtualChannelSupport[i].ActivePrintingTogetherGroupIndex;
                        var newActiveIndex = VirtualChannelsList[i].ActivePrintingTogetherGroupIndex;
                        // Both indexes are valid here because any index other than -1 was set from
                        // this entry's own group array, and CloneEntry copies the groups.
                        if (oldActiveIndex != newActiveIndex)
                        {
                            // Case #1 - there was change between 'oldVirtualChannelSupport' and ''VirtualChannelsList'
                            if ((oldActiveIndex != -1) && (newActiveIndex != -1))
                                Logger.Log(LogLevel.Trace, $"Active channel changed (Virtual channel #{i}): {string.Join(", ", oldVirtualChannelSupport[i].VirtualChannelInfo.PrintingTogetherGroups[oldActiveIndex].Channels)} -> {string.Join(", ", VirtualChannelsList[i].VirtualChannelInfo.PrintingTogetherGroups[newActiveIndex].Channels)}"); 
                            else if (oldActiveIndex == -1) Logger.Log(LogLevel.Trace, $"Active channel changed (Virtual channel #{i}): None -> {string.Join(", ", VirtualChannelsList[i].VirtualChannelInfo.PrintingTogetherGroups[newActiveIndex].Channels)}"); 
                            else if (newActiveIndex == -1) Logger.Log(LogLevel.Trace, $"Active channel changed (Virtual channel #{i}): {string.Join(", ", oldVirtualChannelSupport[i].VirtualChannelInfo.PrintingTogetherGroups[oldActiveIndex].Channels)} -> None");
                        }
                        else
                        {
                            // Case #2 - there is no change between 'oldVirtualChannelSupport' and ''VirtualChannelsList' - just log the current one.
                            if (oldActiveIndex != -1) Logger.Log(LogLevel.Trace, $"Active channel (Virtual channel #{i}): {string.Join(", ", oldVirtualChannelSupport[i].VirtualChannelInfo.PrintingTogetherGroups[oldActiveIndex].Channels)}");
                            else Logger.Log(LogLevel.Trace, $"Active channel (Virtual channel #{i}): None");
                        }
                    }
                }
                else 
                {
                    // Log the only changed items in 'VirtualChannelsList' - usually executed roughly up to 4 times per minute.  
                    for (var i = 0; i < oldVirtualChannelSupport.Count; i++)
                    {
                        var oldActiveIndex = oldVirtualChannelSupport[i].ActivePrintingTogetherGroupIndex;
                        var newActiveIndex = VirtualChannelsList[i].ActivePrintingTogetherGroupIndex;
                        if (oldActiveIndex != newActiveIndex)
                        {
                            // Case #3 - there was change between 'oldVirtualChannelSupport' and ''VirtualChannelsList' - print ONLY the one that changed in that case.
                            if ((oldActiveIndex != -1) && (newActiveIndex != -1))
                                Logger.Log(LogLevel.Trace, $"Active channel changed (Virtual channel #{i}): {string.Join(", ", oldVirtualChannelSupport[i].VirtualChannelInfo.PrintingTogetherGroups[oldActiveIndex].Channels)} -> {string.Join(", ", VirtualChannelsList[i].VirtualChannelInfo.PrintingTogetherGroups[newActiveIndex].Channels)}");
                            else if (oldActiveIndex == -1) Logger.Log(LogLevel.Trace, $"Active channel changed (Virtual channel #{i}): None -> {string.Join(", ", VirtualChannelsList[i].VirtualChannelInfo.PrintingTogetherGroups[newActiveIndex].Channels)}"); 
                            else if (newActiveIndex == -1) Logger.Log(LogLevel.Trace, $"Active channel changed (Virtual channel #{i}): {string.Join(", ", oldVirtualChannelSupport[i].VirtualChannelInfo.PrintingTogetherGroups[oldActiveIndex].Channels)} -> None");
                            
                        }
                    }
                }
            }

            return (isVirtualChannelChanged || _newConfigurationLoaded);
        }

        /// <summary>
        /// Check IF the Virtual Channel changed or not.
        /// </summary>
        /// <param name="oldVirtualChannelList"></param>
        /// <returns>True - Virtual Channel changed</returns>
        private bool IsVirtualChannelChanged(List<IVirtualChannelEntry> oldVirtualChannelList)
        {
            // A different entry count is a change; the loop condition then skips the per-entry
            // checks.
            var result = oldVirtualChannelList.Count != VirtualChannelsList.Count;
            for (int i = 0; ((i < oldVirtualChannelList.Count) && (!result)); i++)
            {
                if ((oldVirtualChannelList[i].ActivePrintingTogetherGroupIndex != VirtualChannelsList[i].ActivePrintingTogetherGroupIndex)
                    || (oldVirtualChannelList[i].VirtualChannelInfo.IsSupport != VirtualChannelsList[i].VirtualChannelInfo.IsSupport)
                    || (oldVirtualChannelList[i].VirtualChannelInfo.PrintingTogetherGroups.Count() != VirtualChannelsList[i].VirtualChannelInfo.PrintingTogetherGroups.Count()))
                {
                    result = true;
                    break;
                }

                for (int j = 0; j < oldVirtualChannelList[i].VirtualChannelInfo.PrintingTogetherGroups.Count(); j++)
                {
                    if (!oldVirtualChannelList[i].VirtualChannelInfo.PrintingTogetherGroups[j].IsEqual(VirtualChannelsList[i].VirtualChannelInfo.PrintingTogetherGroups[j]))
                    {
                        result = true;
                        // This break exits only the inner loop; the outer loop condition then
                        // stops on result.
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Convert Internal to Studio material ID
        /// </summary>
        /// <param name="internalMaterialId">internal material ID</param>
        /// <param name="isSupport">Flag - indicates whether this is a support virtual channel</param>
        public int InternalToStudioMaterialId(uint internalMaterialId, bool isSupport)
        {
            // Support channels always map to 1. Model materials are shifted by 2, so internal ID 0
            // becomes 2 and never collides with support.
            return isSupport ? 1 : (int)internalMaterialId + 2;
        }

        /// <summary>
        /// Convert Internal to Slice Channel ID
        /// </summary>
        /// <param name="internalChanId">internal channel ID</param>
        public int InternalToSliceDataChannelId(int internalChanId)
        {
            // Iterate through the virtual channel into which the channel was assigned and look for the real channel matching to it.
            var realChanIdx = 0;
            for (var i = 0; i < _machineConfiguration.ChannelsInUse.Length; i++)
            {
                if (_machineConfiguration.ChannelsInUse[i]) // Just like the system was designed to work - search only among the channels in use.
                {
                    if (realChanIdx == internalChanId)
                    {
                        return i;
                    }

                    realChanIdx++;
                }
            }

            return -1;
        }

        /// <summary>
        /// Caculate Materia lTo Head Map
        /// </summary>
        public int[] CalculateMaterialToHeadMap()
        {
            // Generates configuration array.
            var materialToHeadMap = new int[_machineConfiguration.ChannelsInUse.Length];
            foreach (var virtualChannel in VirtualChannelsList)
            {
                // SetConfiguration makes group 0 active before any check, so that group may have
                // no channel list.
                if ((virtualChannel.ActivePrintingTogetherGroupIndex == -1) ||
                    (virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[virtualChannel.ActivePrintingTogetherGroupIndex].Channels == null))
                {
                    continue;
                }

                // Only the active group's channels are written, so the map follows the current
                // switch between groups.
                foreach (var channel in virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[virtualChannel.ActivePrintingTogetherGroupIndex].Channels)
                {
                    var chanId = InternalToSliceDataChannelId((int)channel);
                    // Channels that cannot be matched to a slot among those in use are left out of
                    // the map.
                    if (chanId == -1)
                    {
                        continue;
                    }

                    // The material ID comes from the smallest channel of group 0, not of the
                    // active group, so every group of one virtual channel reports the same
                    // material.
                    var studioMatId = InternalToStudioMaterialId(virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[0].Channels.Min(), virtualChannel.VirtualChannelInfo.IsSupport);
                    materialToHeadMap[chanId] = studioMatId;
                }
            }

            Logger.Log(LogLevel.Trace, $"Virtual Channel MaterialToHeadMap: {string.Join(", ", materialToHeadMap)}");

            MaterialToHeadMap = materialToHeadMap;
            return materialToHeadMap;
        }

        /// <summary>
        /// Get Active Channels
        /// </summary>
        public bool[] GetActiveChannels()
        {
            var activeChannels = new bool[_machineConfiguration.NumberOfChannels];

            foreach (var virtualChannel in VirtualChannelsList)
            {
                if (virtualChannel.ActivePrintingTogetherGroupIndex == -1)
                {
                    continue;
                }

                foreach (var channel in virtualChannel.VirtualChannelInfo.PrintingTogetherGroups[virtualChannel.ActivePrintingTogetherGroupIndex].Channels)
                {
                    if ((channel >= 0) && (channel < _machineConfiguration.NumberOfChannels))
                    {
                        activeChannels[channel] = true;
                    }
                }
            }

            return activeChannels;
        }

        /// <summary>
        /// Get Virtual Channels Associations
        /// </summary>
        public int[] GetVirtualChannelAssociations()
        {
            // Every slot starts at -1 so that channels outside every virtual channel can be
            // reported afterwards.
            int[] associations = new int[_machineConfiguration.NumberOfChannels];
            int virtualChannelIndex;

            for (int i = 0; i < associations.Count(); i++)
                associations[i] = -1;

            virtualChannelIndex = 0;
            foreach (var virtualChannel in VirtualChannelsList)
            {
                var printingTogetherGroups = virtualChannel.VirtualChannelInfo.PrintingTogetherGroups.Select(group => group?.Channels?.OrderBy(channel => channel));
                foreach (var group in printingTogetherGroups)
                {
                    // A null group or a null Channels list gives a null sequence here, which
                    // is skipped.
                    if (group == null)
                        continue;
                    foreach (var channel in group)
                    {
                        if ((channel >= 0) && (channel < associations.Count()))
                            associations[channel] = virtualChannelIndex;
                    }
                }
                virtualChannelIndex++;
            }

            for (var i = 0; i < associations.Count(); i++)
            {
                if (associations[i] == -1)
                    Logger.Log(LogLevel.Error, $"Problem getting virtual channel association #{i}");
            }

            return associations;
        }

        /// <summary>
        /// Load Virtual Channels Definitions
        /// </summary>
        /// <param name="expectedMaterialsDataPerChannel">Expected material per channel</param>
        /// <param name="channelTypes">Channels Types</param>
        public void LoadVirtualChannelsDefinitions(IList<IMaterialData> expectedMaterialsDataPerChannel, ChannelType[] channelTypes)
        {
            // Both lists are indexed by the same channel number below, so their lengths must match
            // or nothing is loaded and the current list is kept.
            if (expectedMaterialsDataPerChannel.Count() != channelTypes.Length)
            {
                Logger.Log(LogLevel.Error, "The number of passed expected materials is not equal to the number of passed channels' types. Cannot load Virtual Channels configuration from DB.");
                return;
            }

            var virtualChannelsDefinitions = _parameterManager.GetVirtualChannelsDefinitions();

            var virtualChannelList = new List<IVirtualChannelEntry>();

            Logger.Log(LogLevel.Trace, "Virtual Channels configuration loaded:");
            for (var i = 0; i < virtualChannelsDefinitions.Count(); i++)
            {
                // Stays null when the first group or its channel list is missing; padIsSupport is
                // then false.
                uint? groupFirstChannel = null;
                if ((virtualChannelsDefinitions[i].PrintingTogetherGroups != null) &&
                    (virtualChannelsDefinitions[i].PrintingTogetherGroups.Count() > 0) &&
                    (virtualChannelsDefinitions[i].PrintingTogetherGroups[0] != null) &&
                    (virtualChannelsDefinitions[i].PrintingTogetherGroups[0].Channels != null))
                    groupFirstChannel = virtualChannelsDefinitions[i].PrintingTogetherGroups[0].Channels.FirstOrDefault();

                // Pad support flag: only from "real" slot (DB default), and only if material is support type AND channel device is dual.
                bool padIsSupport = groupFirstChannel.HasValue
                            && expectedMaterialsDataPerChannel[(int)groupFirstChannel.Value].IsSupport
                            && ((channelTypes[(int)groupFirstChannel.Value] & ChannelType.MultiMaterial) != 0);

                virtualChannelList.Add(
                    new VirtualChannelEntry(
                        new VirtualChannelInfo(virtualChannelsDefinitions[i].PrintingTogetherGroups, padIsSupport),
                        0));
            }

            for (var i = 0; i < virtualChannelList.Count(); i++)
            {
                var str = new StringBuilder($"Virtual Channel {i}:");
                Array.ForEach(virtualChannelList[i].VirtualChannelInfo.PrintingTogetherGroups, group => str.Append($" {{{(group?.Channels == null ? string.Empty : string.Join(", ", group.Channels))}}}"));
                str.Append($", isSupport: {virtualChannelList[i].VirtualChannelInfo.IsSupport}");
                Logger.Log(LogLevel.Trace, str.ToString());
            }

            // Unlike SetConfiguration, loading neither rebuilds the map nor sets the
            // new-configuration flag.
            VirtualChannelsList = virtualChannelList;
        }

        /// <summary>
        /// Save Virtual Channels Definitions
        /// </summary>
        public void SaveVirtualChannelsDefinitions()
        {
            var virtualChannelsDefinitions = new List<IVirtualChannelData>();

            for (var i = 0; i < VirtualChannelsList.Count; i++)
            {
                // The entry's list position is stored as the virtual channel number; the support
                // flag and the active index are not saved.
                virtualChannelsDefinitions.Add(new VirtualChannelData(i, VirtualChannelsList[i].VirtualChannelInfo.PrintingTogetherGroups));
            }

            if (_parameterManager.SetVirtualChannelsDefinitions(virtualChannelsDefinitions.ToArray()) == ResponseCode.Succeeded)
            {
                Logger.Log(LogLevel.Trace, "Virtual Channels Definitions save - succeeded.");
            }
            else
            {
                Logger.Log(LogLevel.Error, "Virtual Channels Definitions save - failed.");
            }
        }

        /// <summary>
        /// Save Default Virtual Channels Definitions
        /// </summary>
        /// <param name="printMode">Printing mode</param>
        /// <param name="expectedMaterialsDataPerChannel">Expected material per channel</param>
        /// <param name="allExpectedMaterialsAreCleansers">Indicates if all expected materials are cleansers</param>
        public void SaveDefaultVirtualChannelsDefinitions(WorkingMode printMode, IList<IMaterialData> expectedMaterialsDataPerChannel, bool allExpectedMaterialsAreCleansers)
        {
            var virtualChannelsDefinitions = PrintModeHelper.GetDefaultVirtualChannelsConfiguration(printMode, expectedMaterialsDataPerChannel, allExpectedMaterialsAreCleansers, _machineConfiguration);

            if (_parameterManager.SetVirtualChannelsDefinitions(virtualChannelsDefinitions.ToArray()) == ResponseCode.Succeeded)
            {
                Logger.Log(LogLevel.Trace, "Default Virtual Channels Definitions save - succeeded.");
            }
            else
            {
                Logger.Log(LogLevel.Error, "Default Virtual Channels Definitions save - failed.");
            }
        }
    }
}
