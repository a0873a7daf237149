/*
 * Three-state readiness, where Unknown, the zero default, differs from False.
 */
namespace Common.Business
{
    public enum HeatersReadyStatus
    {
        Unknown,
        False,
        True
    }
}
