using Common.Hardware;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of a primitive that reports waste per channel to an inlet.
    /// </summary>
    public interface IWasteOperationConfiguration : IPrimitiveConfiguration
    {
        float[] WasteChannelVolumesMl { get; set; }
        WasteInlet WasteInlet { get; set; }
    }
}
