/*
 * Reports whether a block write was verified, as one flag fixed at construction.
 */
namespace Common.Hardware.Resources
{
  internal class GmWriteBlockVerifyResultResource : Resource, Common.Hardware.Interfaces.Resources.IGmWriteBlockVerifyResultResource
  {
    public bool Verified { get; private set; }

    public GmWriteBlockVerifyResultResource(bool verified)
    {
      Verified = verified;
    }
  }
}
