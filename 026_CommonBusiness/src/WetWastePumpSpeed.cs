/*
 * Pump speeds 0 to 2; unlike WetWastePumpActivationMode, NormalSpeed here is 0, not 1, so convert
 * between them by name.
 */
namespace Common.Business
{
    public enum WetWastePumpSpeed
    {
        NormalSpeed,
        HighSpeed,
        BackSpeed,
        Normal = NormalSpeed,
        High = HighSpeed,
        Back = BackSpeed
    }
}
