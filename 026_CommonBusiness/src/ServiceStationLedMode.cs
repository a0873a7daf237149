/*
 * Service station LED state, Off being 0 and On 1.
 */
namespace Common.Business
{
    public enum ServiceStationLedMode
    {
        Off,
        On
    }
}
