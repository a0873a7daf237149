/*
 * Sends printer block read, write, poll, verify and batch requests over a low latency channel and
 * turns the replies into typed results. Each method asks the hardware factory for a sender on
 * every call and sends the caller's prepared request with a quoted command name. It then passes
 * the JSON reply to the resource factory and casts the result to the resource type it expects. A
 * missing sender, a non-JSON reply or an unexpected resource type is logged as a warning and
 * reported as false, with out values left at their defaults. The class keeps no state beyond the
 * two factories, so it imposes no order on its calls.
 */
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Jaldetia.Common.Utilities.Logging;
using System;

namespace Common.Hardware.Printer
{
    public class LowLatencyPrinterCommand : ILowLatencyPrinterCommand
    {
        /// <summary>
        /// Builds typed resources from JSON replies; assigned once in the constructor and never
        /// replaced.
        /// </summary>
        private IResourceFactory _resourceFactory;
        private IHardwareFactory _hardwareFactory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resourceFactory">Creates the resource objects</param>
        public LowLatencyPrinterCommand(IResourceFactory resourceFactory,
                                        IHardwareFactory hardwareFactory)
        {
            // Both factories are required here, which lets every later method use them without
            // null checks.
            if (resourceFactory == null) throw new ArgumentNullException(nameof(resourceFactory));
            if (hardwareFactory == null) throw new ArgumentNullException(nameof(hardwareFactory));
            _resourceFactory = resourceFactory;
            _hardwareFactory = hardwareFactory;
        }
        /// <summary>
        /// Send block read via low latency channel
        /// </summary>
        /// <param name="gmReadBlockMsg">block read command</param>
        /// <param name="buffer">Block read data buffer</param>
        /// <returns>true if successfully executed, false otherwise, resultant buffer is non-null</returns>
        public bool GmReadBlock(IJsonRequestMessage gmReadBlockMsg, out byte[] buffer)
        {
            // Cleared first so each failure path hands back null.
            buffer = null;
            // The sender is fetched again on each call rather than kept, so whatever the factory
            // returns at call time is used.
            ILowLatencyMessageSender llSender = _hardwareFactory.GetLowLatencyCommunicationsManager();
            if (llSender == null)
            {
                Logger.Log(LogLevel.Warning, "--- no sender");
                return false;
            }
            // The command name is passed with its JSON double quotes already in place. The as cast
            // sends any reply that is not a JSON response, null included, down the send-failed
            // path.
            IJsonResponseMessage responseMsg = llSender.LowLatencySend(gmReadBlockMsg, "\"gm_read_block\"") as IJsonResponseMessage;
            if (responseMsg == null)
            {
                Logger.Log(LogLevel.Warning, "--- send failed");
                return false;
            }
            // The factory picks the resource type from the reply; anything other than read data,
            // such as a poll result, counts as failure.
            IGmReadDataResource resource = _resourceFactory.CreateResource(responseMsg) as IGmReadDataResource;
            if (resource == null)
            {
                Logger.Log(LogLevel.Warning, "--- resource not created");
                return false;
            }
            // The resource's data array is handed over as it is; no copy is made here.
            buffer = resource.Data;
            return true;
        }

        /// <summary>
        /// Send block write via low latency channel
        /// </summary>
        /// <param name="gmCmdReadBlockMsg">block write command</param>
        public void GmWriteBlock(IJsonRequestMessage gmCmdReadBlockMsg)
        {
            ILowLatencyMessageSender llSender = _hardwareFactory.GetLowLatencyCommunicationsManager();
            if (llSender == null)
            {
                Logger.Log(LogLevel.Warning, "--- no sender");
                return;
            }
            // Fire and forget: the reply is discarded, so the caller learns nothing about success.
            // GmWriteBlockPoll and GmWriteBlockVerify are the shown ways to check the outcome.
            llSender.LowLatencySend(gmCmdReadBlockMsg, "\"gm_write_block\"");
        }

        /// <summary>
        /// Poll block write via low latency channel
        /// </summary>
        /// <param name="gmWriteBlockPollMsg">block write poll command</param>
        /// <param name="result">request processing result</param>
        /// <returns>true if successfully executed, false otherwise</returns>
        public bool GmWriteBlockPoll(IJsonRequestMessage gmWriteBlockPollMsg, out byte result)
        {
            // Zero is also the result on every early failure, so only the return value tells a
            // real zero result from a failure.
            result = 0;
            ILowLatencyMessageSender llSender = _hardwareFactory.GetLowLatencyCommunicationsManager();
            if (llSender == null)
            {
                Logger.Log(LogLevel.Warning, "--- no sender");
                return false;
            }
            IJsonResponseMessage responseMsg = llSender.LowLatencySend(gmWriteBlockPollMsg, "\"gm_write_block_poll\"") as IJsonResponseMessage;
            if (responseMsg == null)
            {
                Logger.Log(LogLevel.Warning, "--- send failed");
                return false;
            }
            IGmWriteBlockPollResultResource resource = _resourceFactory.CreateResource(responseMsg) as IGmWriteBlockPollResultResource;
            if (resource == null)
            {
                Logger.Log(LogLevel.Warning, "--- resource not created");
                return false;
            }
            // Result is copied before the timeout check. When the firmware reports an expired
            // timeout, the method returns false but still hands back the reported result byte.
            result = resource.Result;
            return !resource.TimeoutExpired;
        }
        /// <summary>
        /// Verify block write
        /// </summary>
        /// <param name="gmWriteBlockVerifyMsg">block write verification command</param>
        /// <returns>true if successfully executed and verified, false otherwise</returns>
        public bool GmWriteBlockVerify(IJsonRequestMessage gmWriteBlockVerifyMsg)
        {
            ILowLatencyMessageSender llSender = _hardwareFactory.GetLowLatencyCommunicationsManager();
            if (llSender == null)
            {
                Logger.Log(LogLevel.Warning, "--- no sender");
                return false;
            }
            IJsonResponseMessage responseMsg = llSender.LowLatencySend(gmWriteBlockVerifyMsg, "\"gm_write_block_verify\"") as IJsonResponseMessage;
            if (responseMsg == null)
            {
                Logger.Log(LogLevel.Warning, "--- send failed");
                return false;
            }
            IGmWriteBlockVerifyResultResource resource = _resourceFactory.CreateResource(responseMsg) as IGmWriteBlockVerifyResultResource;
            if (resource == null)
            {
                Logger.Log(LogLevel.Warning, "--- resource not created");
                return false;
            }
            // Returns the verification flag itself, so a delivered reply that failed verification
            // and a send failure both give false.
            return resource.Verified;
        }

        /// <summary>
        /// Send block read via low latency channel inside command
        /// </summary>
        /// <param name="gmCmdReadBlockMsg">block read command</param>
        /// <param name="buffer">Block read data buffer</param>
        /// <returns>true if successfully executed, false otherwise, resultant buffer is non-null</returns>
        public bool GmCmdReadBlock(IJsonRequestMessage gmCmdReadBlockMsg, out byte[] buffer)
        {
            // Same flow as GmReadBlock, differing only in the command name sent.
            buffer = null;
            ILowLatencyMessageSender llSender = _hardwareFactory.GetLowLatencyCommunicationsManager();
            if (llSender == null)
            {
                Logger.Log(LogLevel.Warning, "--- no sender");
                return false;
            }
            IJsonResponseMessage responseMsg = llSender.LowLatencySend(gmCmdReadBlockMsg, "\"gm_cmd_read_block\"") as IJsonResponseMessage;
            if (responseMsg == null)
            {
                Logger.Log(LogLevel.Warning, "--- send failed");
                return false;
            }
            IGmReadDataResource resource = _resourceFactory.CreateResource(responseMsg) as IGmReadDataResource;
            if (resource == null)
            {
                Logger.Log(LogLevel.Warning, "--- resource not created");
                return false;
            }
            buffer = resource.Data;
            return true;
        }
        /// <summary>
        /// Sends a caller-built container of cmdCount commands as one batch and judges the whole
        /// batch by its last response only. The number of responses must equal cmdCount exactly.
        /// For example, with cmdCount 3 a reply holding 3 responses is checked at index 2, while 2
        /// or 4 responses fail. The last response is packed into buffer by its type: read data as
        /// it is, a poll result as one byte, and a verify result as 1 or 0.
        /// </summary>
        public bool RunBatch(IJsonRequestMessage container, uint cmdCount, out byte[] buffer)
        {
            buffer = null;
            // Checked before any sender is fetched, so an empty batch is never sent; the uint type
            // already rules out negative counts.
            if (cmdCount == 0)
            {
                Logger.Log(LogLevel.Warning, "--- no batch");
                return false;
            }
            ILowLatencyMessageSender llSender = _hardwareFactory.GetLowLatencyCommunicationsManager();
            if (llSender == null)
            {
                Logger.Log(LogLevel.Warning, "--- no sender");
                return false;
            }
            IJsonResponseMessage responseMsg = llSender.LowLatencySend(container, "\"batch\"") as IJsonResponseMessage;
            if (responseMsg == null)
            {
                Logger.Log(LogLevel.Warning, "--- send failed");
                return false;
            }
            IBatchResultResource resource = _resourceFactory.CreateResource(responseMsg) as IBatchResultResource;
            if (resource == null)
            {
                Logger.Log(LogLevel.Warning, "--- resource not created");
                return false;
            }
            // An exact match is required, and because cmdCount is at least 1 here, cmdCount - 1
            // below is a valid index.
            if (resource.Result.Length != cmdCount)
            {
                Logger.Log(LogLevel.Warning, $"--- wrong number of responses {resource.Result.Length} should be {cmdCount}");
                return false;
            }
            IJsonResponseMessage lastResponse = resource.Result[cmdCount - 1];
            // Any non-zero error code fails the batch; errors in earlier responses are not
            // examined.
            if (lastResponse.Error != 0)
            {
                Logger.Log(LogLevel.Warning, $"--- batch failed with error {lastResponse.Error}");
                return false;
            }
            // A second factory call builds the resource for the last inner response; the batch
            // resource only supplied the list.
            IResource lastResource = _resourceFactory.CreateResource(lastResponse);
            if (lastResource is IGmReadDataResource)
            {
                buffer = (lastResource as IGmReadDataResource).Data;
            }
            else if (lastResource is IGmWriteBlockPollResultResource)
            {
                // The poll timeout flag is not consulted here; success rests on the last
                // response's error code alone.
                buffer = new byte[] { (lastResource as IGmWriteBlockPollResultResource).Result };
            }
            else if (lastResource is IGmWriteBlockVerifyResultResource)
            {
                buffer = new byte[] { (byte)((lastResource as IGmWriteBlockVerifyResultResource).Verified ? 1 : 0) };
                // Unlike the other branches, a verify result returns its flag, so an unverified
                // write gives false while buffer holds 0.
                return (lastResource as IGmWriteBlockVerifyResultResource).Verified;
            }
            else
            {
                // Any other resource type, including null from the factory, ends here with buffer
                // still null.
                Logger.Log(LogLevel.Warning, $"--- unrecognized result");
                return false;
            }
            return true;
        }
    }
}
