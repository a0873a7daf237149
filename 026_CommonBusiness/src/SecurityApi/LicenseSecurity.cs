/*
 * Status and result codes for a hardware dongle, a security licence call and a licence manager
 * connection.
 */
namespace SecurityApi;

public enum TDongleConnectionStatus 
{ HsConnected=0, 
    HsDisconnected, 
    HsExpired, 
    HsInvalid,
    Initial,
    DONGLE_INTERMITTENT_CONNECTION,
    DONGLE_NOT_REGISTERED,
    /// <summary>
    /// Aliases reuse the Hs values, so Connected and DONGLE_CONNECTED both equal 0 and compare
    /// equal to HsConnected.
    /// </summary>
    Connected = HsConnected,
    DONGLE_CONNECTED = HsConnected,
    NoDongleDetected = HsDisconnected,
    DONGLE_DISCONNECTED = HsDisconnected,
    VerificationFailed = HsInvalid }

public enum SECURITY_LICENSE_RC
{
    RC_OK,
    RC_FAIL,
    SAPI_OK = RC_OK
}

public enum LicenseManagerConnectionStatus
{	
    lmConnected = 0, 
    lmErrorOpenFile, 
    lmErrorLogin, 
    lmErrorLogInit,
    lmErrorNoPackage, 
    lmErrorOther
}
