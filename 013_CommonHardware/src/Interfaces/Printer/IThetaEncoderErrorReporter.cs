/*
 * Returns a ushort array, the same type as IPrinter.ThetaEncoderErrorBuffer.
 */
namespace Common.Hardware.Interfaces.Printer
{
    public interface IThetaEncoderErrorReporter
    {
        ushort[] GetThetaEncoderErrorReport();
    }
}
