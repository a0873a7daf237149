/*
 * Checks service-mode and MT Connect logins by letting every attempt pass when the storage helper
 * reports a serial master, and otherwise verifying a signed password against a token. The
 * service-mode token is built from fresh random bytes at construction and rebuilt after each
 * service-mode check, so a token read through GetAdminPasswordToken serves one attempt. MT Connect
 * checks use a token supplied by the caller and leave the stored one unchanged.
 */
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Helpers;
using System;
using Jaldetia.Common.Utilities.Logging;
using Common.Utilities;
using System.Security.Cryptography;

namespace Common.Business.Managers
{
    public class PasswordManager : IPasswordManager
    {
        /// <summary>
        /// Signed form of 20 random bytes, replaced on construction and after each VerifySignature
        /// call.
        /// </summary>
        private string _adminPasswordToken;
        private IHaspDataStorageHelper _haspDataStorageHelper;

        public PasswordManager(IHaspDataStorageHelper haspDataStorageHelper)
        {
            if (haspDataStorageHelper == null)
                throw new ArgumentNullException(nameof(haspDataStorageHelper));

            _haspDataStorageHelper = haspDataStorageHelper;
            // Ensures a token exists before the first GetAdminPasswordToken or VerifySignature
            // call.
            GenerateAdminPasswordToken();
        }

        private string CreateSignature(string passwordData)
        {
            return passwordData.CreateSignature();
        }

        public bool VerifySignature(string signedPassword)
        {
            var success = _haspDataStorageHelper.IsSerialMaster;

            if (!success)
                success = _adminPasswordToken.VerifySignature(signedPassword);

            // Runs whether or not the check passed, so a failed attempt also retires the old
            // token.
            GenerateAdminPasswordToken(); // update the admin password with each new login

            Logger.Debug($"Login Success = {success} (Entered Service Mode)");

            return success;
        }

        //MT Connect authorization logic 
        public bool VerifyMtConnectAuthorization(string token, string signedPassword)
        {
            var success = _haspDataStorageHelper.IsSerialMaster;

            if (!success)
                success = token.VerifySignature(signedPassword); 

            Logger.Debug($"Login To MT Connect authorization Success = {success}");
            
            return success;
        } 
        public string GetAdminPasswordToken()
        {
            return _adminPasswordToken;
        }

        private void GenerateAdminPasswordToken()
        {
            var rand = new RNGCryptoServiceProvider();
            var randomBytes = new byte[20];
            rand.GetBytes(randomBytes);
            _adminPasswordToken = Convert.ToBase64String(randomBytes).CreateSignature();
        }
    }
}
