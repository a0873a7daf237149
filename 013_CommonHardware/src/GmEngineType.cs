/*
 * Engine kind: physical, simulated or golden, numbered 0 to 2.
 */
namespace Common.Hardware
{
    public enum GmEngineType
    {
        Physical,
        Simulated,
        Golden,
    }
}
