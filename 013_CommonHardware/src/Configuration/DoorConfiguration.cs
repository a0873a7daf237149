/*
 * Plain settings object for one door: its position, display name and enabled flag.
 */
namespace Common.Hardware.Configuration
{
    public class DoorConfiguration
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
    }
}
