/*
 * Single or mixed channel travel, valued 0 and 1.
 */
namespace Common.Business
{
    public enum MrwTravelType
    {
        singelChannel,
        mixChannels
    }
}
