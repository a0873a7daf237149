/*
 * Lists the states, numbered 0 (Unselected) through 9 (NotExecuted) in declaration order.
 */
namespace Common.Services
{
    public enum BitState
    {
        Unselected,
        Planned,
        InProgress,
        Pass,
        Fail,
        BITInProgress,
        Failed,
        Passed,
        Unknown,
        NotExecuted
    }
}
