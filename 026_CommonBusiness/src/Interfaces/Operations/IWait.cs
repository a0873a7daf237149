/*
 * A logical operation that waits for an expected response; responses are passed in through
 * HandleResponse.
 */
namespace Common.Business.Interfaces.Operations;

public interface IWait : ILogical
{
    #region //PropertyReferences

    WaitResponse ExpectedResponse { get; }

    #endregion //PropertyReferences

    #region //Methods

    void HandleResponse(WaitResponse response);

    #endregion //Methods
}
