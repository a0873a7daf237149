namespace Common.Hardware.Interfaces.Resources
{
    /// <summary>
    /// The board reports that its travel queue was emptied.
    /// </summary>
    public interface IMainBoardTravelQueueEmptyResource : IResource
    {
    }
}
