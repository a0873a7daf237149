/*
 * Names cache tables; each member's value is its position, 0 to 5.
 */
namespace Common.Services
{
    public enum CacheTable
    {
        Parameters,
        Calibrations,
        Calibration,
        CalibrationsCache,
        Parameter,
        ParameterDomination
    }
}
