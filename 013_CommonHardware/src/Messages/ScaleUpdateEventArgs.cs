using System;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// Supports passing scale update information among event handlers.
    /// </summary>
    public class ScaleUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ScaleUpdateEventArgs class.
        /// </summary>
        /// <param name="succeeded">A flag to determine whether the update was sucessful.</param>
        /// <param name="weight">The weight of the object on the scale.</param>
        /// <param name="commandType">The command that is to be executed.</param>
        /// <param name="communicationType">The communication method that was used.</param>
        public ScaleUpdateEventArgs(bool succeeded, float weight, ScaleCommandType commandType, ScaleCommunicationType communicationType)
        {
            // Holds one result of a scale command: success flag, weight, command and the channel
            // it went through.
            Succeeded = succeeded;
            Weight = weight;
            CommandType = commandType;
            CommunicationType = communicationType;
        }

        /// <summary>
        /// Gets the flag to determine whether the request succeeded.
        /// </summary>
        public bool Succeeded { get; private set; }

        /// <summary>
        /// Gets the weight of the object on the scale.
        /// </summary>
        public float Weight { get; private set; }

        /// <summary>
        /// Gets the command that was executed.
        /// </summary>
        public ScaleCommandType CommandType { get; private set; }

        /// <summary>
        /// Gets the communication method that was used.
        /// </summary>
        public ScaleCommunicationType CommunicationType { get; private set; }
    }
}
