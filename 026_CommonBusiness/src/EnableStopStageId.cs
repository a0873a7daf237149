/*
 * Disable is 0 and Enable is 1 for the stop stage.
 */
namespace Common.Business
{
    public enum EnableStopStageId
    {
        Disable,
        Enable
    }
}
