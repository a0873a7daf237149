/*
 * Two chamber temperatures as floats; both read 0 until set.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public class EnvironmentData : IEnvironmentData
    {
        public float UpperChamberDegC { get; set; }
        public float BuildChamberDegC { get; set; }
    }
}
