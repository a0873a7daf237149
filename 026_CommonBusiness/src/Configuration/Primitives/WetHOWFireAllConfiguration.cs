using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the WetHOWFireAll operation.
    /// </summary>
    /// <seealso cref="FireAllConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.IWetHOWFireAllConfiguration" />
    public sealed class WetHOWFireAllConfiguration : FireAllConfiguration, IWetHOWFireAllConfiguration
    {
        #region Private data

        /// <summary>
        /// Schema version for this subclass, passed to FireAllConfiguration as the stored version.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="WetHOWFireAllConfiguration"/> class.
        /// </summary>
        public WetHOWFireAllConfiguration()
            :  base(Version, OperationPrimitive.WetHOWFireAll.ToString(), 1, -1)
        {
            // Every inherited field is set explicitly so a new instance does not depend on the
            // base defaults.
            Primitive = OperationPrimitive.WetHOWFireAll;
            // Both constructors clear the channel and error-module flags; only frequency, fire
            // count, duration and timeout vary.
            OddChannels = false;
            EvenChannels = false;
            FrequencyHz = 0;
            NumFires = 0;
            Duration = TimeSpan.Zero;
            UseErrorModuleId = false;
            Timeout = TimeSpan.Zero;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WetHOWFireAllConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="frequencyHz">The frequency hz.</param>
        /// <param name="numOfFires">The number of fires.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="timeout">The timeout.</param>
        public WetHOWFireAllConfiguration(string alias, int index, int nextIndex, int frequencyHz, int numOfFires, TimeSpan duration, TimeSpan timeout)
            :  base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.WetHOWFireAll;
            OddChannels = false;
            EvenChannels = false;
            FrequencyHz = frequencyHz;
            NumFires = numOfFires;
            Duration = duration;
            UseErrorModuleId = false;
            Timeout = timeout;
        }

        #endregion
    }
}
