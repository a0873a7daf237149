/*
 * Describes one drawn connection by id, with two control points and an end offset, each as an X,Y
 * pair.
 */
namespace Common.Business.Interfaces.Configuration.Operation
{
    public interface IConnectionConfiguration
    {
        int Id { get; }

        (double X, double Y) Control1 { get; set; }
        (double X, double Y) Control2 { get; set; }
        (double X, double Y) ToOffset { get; set; }
    }
}
