using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the VacuumCalibration operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="IVacuumCalibrationConfiguration" />
    public sealed class VacuumCalibrationConfiguration : Operation.OperationConfiguration, IVacuumCalibrationConfiguration, IVacuumCalibration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="VacuumCalibrationConfiguration"/> class.
        /// </summary>
        public VacuumCalibrationConfiguration()
            : base(Version, OperationPrimitive.VacuumCalibration.ToString(), 1, -1)
        {
            // Timeout stays zero here, and with no IsValid override that zero value passes
            // validation.
            Primitive = OperationPrimitive.VacuumCalibration;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VacuumCalibrationConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="timeout">The timeout.</param>
        public VacuumCalibrationConfiguration(string alias, int index, int nextIndex, TimeSpan timeout)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.VacuumCalibration;
            Timeout = timeout;
        }

        #endregion

        #region VacuumCalibrationConfiguration Members

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public TimeSpan Timeout { get; set; }

        #endregion
    }
}
