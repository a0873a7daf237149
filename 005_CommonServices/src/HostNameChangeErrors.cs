/*
 * Host name change outcomes; 0 means success needing a reboot, -1 none.
 */
namespace Common.Services
{
    public enum HostNameChangeErrors
    {
        None = -1,
        SucceededRebootRequired = 0,
        NoChangeWasDone = 1,
        OtherErrors = 9999,     
        HostNameToBeUpdated = 10000
    }
}
