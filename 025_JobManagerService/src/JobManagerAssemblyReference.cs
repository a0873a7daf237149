/*
 * Declares an empty sealed class with no members or behavior.
 */
namespace JobManager.Service
{
    public sealed class JobManagerAssemblyReference
    {
    }
}
