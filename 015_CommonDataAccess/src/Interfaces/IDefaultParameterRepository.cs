using System;
using Common.Services.Interfaces;
using Common.Services;

namespace Common.DataAccess.Interfaces;

/// <summary>
/// Repository interface for Default Parameters Sets from code
/// </summary>
public interface IDefaultParameterRepository : IDisposable
{
    /// <summary>
    /// Returns the values of all parameters contained in <see cref="IMachineConfiguration"/>.
    /// </summary>
    /// <returns>An array of <see cref="IParameter"/> objects.</returns>
    IParameter[] GetParameters();

    /// <summary>
    /// Returns the values of all parameters contained in <see cref="IMachineConfiguration"/>, which need to be backup to HASP.
    /// </summary>
    /// <returns>An array of <see cref="IParameter"/> objects.</returns>
    IParameter[] GetParametersBackupToHasp();

    /// <summary>
    /// Gets or sets the machine configuration for default boxparameters.
    /// </summary>
    /// <value>
    /// The machine configuration.
    /// </value>
    IMachineConfiguration MachineConfiguration { get; set; }
}
