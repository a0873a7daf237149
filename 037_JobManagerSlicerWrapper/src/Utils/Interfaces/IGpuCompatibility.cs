namespace JobManager.SlicerWrapper.Utils.Interfaces
{
    /// <summary>
    /// Whether the graphics card suits slicing.
    /// </summary>
    public interface IGpuCompatibility
    {
    }
}
