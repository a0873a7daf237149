using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings for a step that can block a later resume.
    /// </summary>
    public interface IPreventResumeConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets whether to prevent a resume.
        /// </summary>
        public bool PreventResume { get; set; }
    }
}
