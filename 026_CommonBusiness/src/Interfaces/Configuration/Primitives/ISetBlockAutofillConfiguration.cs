using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Autofill blocking settings; also carries the ISetBlockAutofill contract, and cannot be
    /// changed after setup.
    /// </summary>
    public interface ISetBlockAutofillConfiguration : IPrimitiveConfiguration, ISetBlockAutofill
    {
        /// <summary>
        /// Property to determine to use ErrorModuleId from cartridge or expected material.
        /// </summary>
        public bool UseErrorModuleId { get; }
    }
}
