/*
 * Block status modes, where Reset and Update alias Empty and Full.
 */
namespace Common.Business
{
    public enum BlockStatusMode
    {
        Empty,
        Full,
        ReadLastStatus,
        Reset = Empty,
        Update = Full
    }
}
