/*
 * Hardware kinds: physical, several simulated variants, or a stub; the trailing names alias
 * Physical, SimulatedArbel and SimulatedSolvato4KG.
 */
namespace Common.Hardware
{
    public enum HardwareType
    {
        Physical,
        SimulatedSolvato,
        SimulatedSolvato4KG,
        SimulatedArbel,
        SimulatedHardware,
        SimulatedD2HardwareWithI3,
        SimulatedJ55Hardware,
        Stub,
        StandardRealHardware = Physical,
        Production = Physical,
        DollyTower = Physical,
        Arbel = SimulatedArbel,
        Solvato4KG = SimulatedSolvato4KG
    }
}
