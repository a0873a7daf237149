/*
 * Holds a cartridge number and a pump speed as plain settable integers.
 */
using Common.Services.Interfaces;


namespace Common.Services
{
    public class MaterialPumpStatus : IMaterialPumpStatus
    {
        public int Cartridge { get; set; }
        public int PumpSpeed { get; set; }
    }
}
