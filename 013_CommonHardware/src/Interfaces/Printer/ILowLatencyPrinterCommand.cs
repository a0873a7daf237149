/*
 * Runs Gm block operations and batches given as IJsonRequestMessage values; reads return bytes and
 * poll a result byte through out parameters, and every method but GmWriteBlock returns a bool.
 */
using Common.Hardware.Interfaces.Messages;

namespace Common.Hardware.Interfaces.Printer
{
    public interface ILowLatencyPrinterCommand
    {
        bool GmReadBlock(IJsonRequestMessage gmReadBlockMsg, out byte[] buffer);
        void GmWriteBlock(IJsonRequestMessage gmCmdReadBlockMsg);
        bool GmWriteBlockPoll(IJsonRequestMessage gmWriteBlockPollMsg, out byte result);
        bool GmCmdReadBlock(IJsonRequestMessage gmCmdReadBlockMsg, out byte[] buffer);
        bool GmWriteBlockVerify(IJsonRequestMessage gmWriteBlockVerifyMsg);
        bool RunBatch(IJsonRequestMessage container, uint cmdCount, out byte[] buffer);
    }
}
