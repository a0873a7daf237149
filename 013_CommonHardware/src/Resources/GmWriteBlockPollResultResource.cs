/*
 * Reports the result byte of a block write poll together with whether the poll timed out before
 * completing.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  internal class GmWriteBlockPollResultResource : Resource, IGmWriteBlockPollResultResource
  {
    public byte Result { get; private set; }
    public bool TimeoutExpired { get; private set; }

    public GmWriteBlockPollResultResource(byte result, bool timeoutExpired)
    {
      Result = result;
      TimeoutExpired = timeoutExpired;
    }
  }
}
