using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;
using Common.Services.Interfaces.DataBase;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Define properties for IReadWritePrintheadDataConfiguration
    /// </summary>
    public interface IReadWritePrintheadDataConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets a value indicating whether this operation reads from the printhead.
        /// </summary>
        public bool ReadPrinthead { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this operation writes to the printhead.
        /// </summary>
        public bool WritePrinthead { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether serial numbers of printheads
        /// needs to be saved in DB. If true saves into the DB. Otherwise it will not.
        /// </summary>
        public bool SavePrintheadSerialNumbersToDB { get; set; }
    }
}
