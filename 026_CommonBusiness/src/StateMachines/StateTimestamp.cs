using System;
using Common.Business.Interfaces.StateMachines;
using Common.Services;

namespace Common.Business.StateMachines
{
    /// <summary>
    /// Helper class to capture when a StateMachine's managed state is modified 
    /// </summary>
    public class StateTimestamp : IStateTimestamp
    {
        /// <summary>
        /// Application/Instrument state that the timestamp value represents when it was established
        /// </summary>
        private ApplicationState _state;

        /// <summary>
        /// Time recorded when the instrument state was updated
        /// </summary>
        private DateTime _timestamp;

        /// <summary>
        /// Constructor records the given state and the current time
        /// </summary>
        public StateTimestamp(ApplicationState state)
        {
            _state = state;
            // Local time is used both here and in IsStateOlderThan, so both sides share the same
            // clock, though a clock or daylight-saving change can shift the measured age.
            _timestamp = DateTime.Now;
        }

        /// <summary>
        /// Tells whether timestamp for the state is older than the given age
        /// This can be used to drive the InstrumentState to Error in cases where a child SM/hardware
        /// controller is in non-Starting/Startup state for too long.
        /// </summary>
        public bool IsStateOlderThan(TimeSpan age, ApplicationState state = ApplicationState.Unknown)
        {
            // Unknown acts as a wildcard meaning any recorded state; a non-matching state always
            // gives false.
            if (state == ApplicationState.Unknown || state == _state)
            {
                // Strictly greater: for a 5 s age, an elapsed time of exactly 5 s is not older.
                return (DateTime.Now - _timestamp) > age;
            }

            return false;
        }
    }
}
