/*
 * A client set through IPrintController.PrintControllerClient that exposes only whether it is
 * pausing.
 */
namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrintControllerClient
    {
        bool IsPausingState { get; }
    }
}
