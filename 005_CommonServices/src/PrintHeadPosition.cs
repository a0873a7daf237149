namespace Common.Services
{
   
    /// <summary>
    /// Print head positions; Unknown is 0, so an unset value reads as Unknown.
    /// </summary>
    public enum PrintHeadPosition
    {
        Unknown,
        Home,
        ServiceStation,
        Front
    }
}
