/*
 * Named RGB LED strip with on and off flags for red, green and blue and a read-only CurrentRgb
 * value.
 */
namespace Cyclone.UserInterface.Interfaces
{
    public interface IRgbLedStripViewModel
    {
        string Name { get; set; }

        bool Red { get; set; }

        bool Green { get; set; }

        bool Blue { get; set; }

        uint CurrentRgb { get; }
    }
}
