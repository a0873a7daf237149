/*
 * Tracks the replacement state of one channel and guards its counters. The setters refuse, with a
 * logged warning, to lower the current travel count, and to overwrite the total travels or the
 * material objective outside the StoringValues state once these hold a value. Setting the state to
 * None clears all three. The JSON constructor bypasses these guards by copying the parsed values
 * straight into the fields, and it derives IsDirty from the restored state.
 */
using System;
using System.Text.Json.Serialization;
using Common.Business.Utilities.Helpers;
using Common.Services;
using Common.Services.Interfaces;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Models
{
    public class ChannelMrwStatus : MaintenanceDataBase, IChannelMrwStatus
    {
        public MrwState CurrentMrwState
        {
            get
            {
                return _currentMrwState;
            }

            set
            {
                _currentMrwState = value;
                // Returning to None resets the travels to 0 and the objective to -1 through the
                // fields, so the guards below cannot block the reset.
                if (value == MrwState.None)
                {
                    _mrwTotalTravels = _mrwCurrentTravels = 0;
                    _mrwMaterialObjective = -1;
                }
            }
        }

        public uint MrwTotalTravels
        {
            get
            {
                return _mrwTotalTravels;
            }

            set
            {
                // Accepted when the value is 0, when the current total is 0, or during
                // StoringValues. For example, with a total of 3 in another state, a write of 5 is
                // ignored but a write of 0 is accepted.
                if (value != 0 && CurrentMrwState != MrwState.StoringValues && _mrwTotalTravels != 0)
                {
                    Logger.Log(LogLevel.Warn, $"MrwTotalTravels set attempted during MRW state {CurrentMrwState}");
                }
                else _mrwTotalTravels = value;
            }
        }

        public uint MrwCurrentTravels
        {
            get
            {
                return _mrwCurrentTravels;
            }
            set
            {
                // Only a non-zero decrease is refused: from 2, writing 1 is ignored, writing 0
                // resets, and writing 3 is stored.
                if (value != 0 && value < _mrwCurrentTravels)
                {
                    Logger.Log(LogLevel.Warn, $"MrwCurrentTravels reduction from {_mrwCurrentTravels} to {value} attempted");
                }
                else _mrwCurrentTravels = value;
            }
        }

        public int MrwMaterialObjective
        {
            get
            {
                return _mrwMaterialObjective;
            }
            set
            {
                // Once an objective other than -1 is held, any write outside StoringValues is
                // ignored, -1 included. An objective of 7 can then be cleared there only by
                // setting the state to None.
                if (CurrentMrwState != MrwState.StoringValues &&  _mrwMaterialObjective != -1)
                {
                    Logger.Log(LogLevel.Warn, $"MrwMaterialObjective set attempted during MRW state {CurrentMrwState}");
                }
                else _mrwMaterialObjective = value;
            }
        }

        public bool MrwHowRequired { get; set; }

        public ChannelType IntendedUsageType { get; set; }

        [System.Text.Json.Serialization.JsonIgnore]
        public float CalculatedChannelInTransitionWeightCounterMg { get; set; }

        /// <summary>
        /// Newtonsoft.Json looks up ShouldSerialize methods by name, so returning false keeps this
        /// property out of its output; the JsonIgnore attribute does the same for System.Text.Json.
        /// </summary>
        public bool ShouldSerializeCalculatedChannelInTransitionWeightCounterMg() { return false; }

        [System.Text.Json.Serialization.JsonIgnore]
        public bool IsDirty { get; set; }

        public bool ShouldSerializeIsDirty() { return false; }


        public ChannelMrwStatus()
        {
            _mrwMaterialObjective = -1;
            _currentMrwState = MrwState.None;
            _mrwTotalTravels = 0;
            _mrwCurrentTravels = 0;
            MrwHowRequired = false;
            IsDirty = false;
            // The transition weight starts at -1, just as it does after a JSON restore.
            CalculatedChannelInTransitionWeightCounterMg = -1;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="currentState">the state of the manual replacement state machine</param>
        /// <param name="howRequired">the reason that the manual replacement was requested</param>
        /// <param name="currentTravels">the number of travels made in the current manual replacement</param>
        /// <param name="totalTravels">the total number of travels required by manual replacement</param>
        /// <param name="materialObjective">the material id of the objective</param>
        /// <param name="isDirty">is there some init need to be done</param>
        /// <param name="calculatedChannelInTransitionWeightCounterMg">the value obtained from the channel in transition l.c</param>
        public ChannelMrwStatus(MrwState currentState, bool howRequired, uint currentTravels, uint totalTravels, int materialObjective, bool isDirty, float calculatedChannelInTransitionWeightCounterMg)
        {
            _mrwMaterialObjective = materialObjective;
            _currentMrwState = currentState;
            _mrwTotalTravels = totalTravels;
            _mrwCurrentTravels = currentTravels;
            MrwHowRequired = howRequired;
            IsDirty = isDirty;
            CalculatedChannelInTransitionWeightCounterMg = calculatedChannelInTransitionWeightCounterMg;
        }

        public ChannelMrwStatus(string json)
        {
            try
            {
                // Parsing goes through a temporary instance whose setters run with their guards.
                // Its fresh zero counters and -1 objective let the first parsed values through.
                IChannelMrwStatus d = JsonConvert.DeserializeObject<ChannelMrwStatus>(json);
                if (d == null)
                {
                    // The JSON literal null parses to null, and this turns it into an error so the
                    // catch below handles it like other bad input.
                    throw new FormatException("Nothing to parse as JSON in string");
                }

                MrwState currentState = d.CurrentMrwState;
                bool howRequired = d.MrwHowRequired;
                uint newCurrentTravels = d.MrwCurrentTravels;
                uint newTotalTravels = d.MrwTotalTravels;
                int newMaterialObjective = d.MrwMaterialObjective;

                _currentMrwState = currentState;
                MrwHowRequired = howRequired;
                _mrwCurrentTravels = newCurrentTravels;
                _mrwTotalTravels = newTotalTravels;
                _mrwMaterialObjective = newMaterialObjective;

                // Restoring into InTransitionSealing or EmptyingChannels marks the status dirty;
                // every other state clears the flag.
                if (currentState == MrwState.InTransitionSealing
                    || currentState == MrwState.EmptyingChannels)
                    IsDirty = true;
                else IsDirty = false;

                // This value is not serialized, so it is reset here rather than restored.
                CalculatedChannelInTransitionWeightCounterMg = -1;
            }
            catch (Exception e)
            {
                // Failures are logged with the raw JSON and swallowed. The instance then keeps C#
                // default field values, so its objective is 0 rather than -1.
                Logger.Log(LogLevel.Warn, "while deserializing '" + json + "' to MRW status got " + e.Message);
            }
        }

        private int _mrwMaterialObjective;
        private MrwState _currentMrwState;
        private uint _mrwTotalTravels;
        private uint _mrwCurrentTravels;
    }

}
