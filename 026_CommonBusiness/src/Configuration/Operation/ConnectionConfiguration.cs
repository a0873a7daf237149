/*
 * Holds one connection of a drawn operation node: a fixed integer Id given to the constructor and
 * three settable X/Y pairs.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Configuration.Operation
{
    public class ConnectionConfiguration : IConnectionConfiguration
    {
        public ConnectionConfiguration(int id)
        {
            Id = id;
        }
        
        public int Id { get; }
        public (double X, double Y) Control1 { get; set; }
        public (double X, double Y) Control2 { get; set; }
        public (double X, double Y) ToOffset { get; set; }
    }
}
