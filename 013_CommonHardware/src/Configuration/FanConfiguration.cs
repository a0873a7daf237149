/*
 * Plain settings object for one fan: its position and display name.
 */
namespace Common.Hardware.Configuration
{
    public class FanConfiguration
    {
        public int Index { get; set; }
        public string Name { get; set; }
    }
}
