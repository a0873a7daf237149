/*
 * Declares admin password token retrieval and signature checks, including MTConnect authorization
 * verification.
 */
namespace Common.Business.Interfaces.Managers
{
    public interface IPasswordManager
    {
        string GetAdminPasswordToken();

        bool VerifySignature(string signedPassword);

        bool VerifyMtConnectAuthorization(string token, string signedPassword);
    }
}
