/*
 * The waste inlet selection plus a volume in millilitres for each channel.
 */
namespace Common.Business.Interfaces.Operations;

public interface IWaste
{
    Common.Hardware.WasteInlet WasteInlet { get; }

    float[] WasteChannelVolumesMl { get; }
}
