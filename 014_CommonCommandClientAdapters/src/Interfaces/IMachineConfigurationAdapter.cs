using Common.Services;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's machine configuration.
    /// </summary>
    public interface IMachineConfigurationAdapter
    {
        MachineType MachineType { get; }
        int NumberOfChannels { get; }
        float DefaultPrintHeadVpp { get; }
        float DefaultDropWeight { get; }
    }
}
