using System;

namespace Common.Services.Interfaces
{
    /// <summary>Counts of bays, channels, pumps and load cells of a printer model.</summary>
    public interface IPrinterModelConfiguration
    {
    }
}
