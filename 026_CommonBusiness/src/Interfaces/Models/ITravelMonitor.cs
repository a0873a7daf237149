namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// A contract for an object that is watching the execution of printmap travels so that it can report on the
    /// amount of waste produced in a sequence.
    /// </summary>
    public interface ITravelMonitor
    {
        /// <summary>
        ///  Tells the monitor that a travel is complete.
        /// </summary>
        /// <param name="dropsByChannel">The drops print for each channel.</param>
        void TravelComplete(int[] dropsByChannel);
    }
}
