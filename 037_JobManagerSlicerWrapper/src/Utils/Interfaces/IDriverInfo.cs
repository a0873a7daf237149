namespace JobManager.SlicerWrapper.Utils.Interfaces
{
    /// <summary>
    /// The installed printer driver's details.
    /// </summary>
    public interface IDriverInfo
    {
    }
}
