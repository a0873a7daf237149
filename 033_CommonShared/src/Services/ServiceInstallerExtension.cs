/*
 * A ServiceInstaller subclass that can start the service once installation is committed. The
 * constructor hooks StartIfNeeded to the Committed event. That handler acts only when
 * StartAfterInstall is set and then starts the service through ServiceHandler with a 2000 ms wait.
 * The class also carries recovery settings (fail-count reset period, reboot message, run command).
 * It holds the advapi32 and kernel32 declarations, constants and marshalled structs for changing
 * failure actions through ChangeServiceConfig2 and for adjusting token privileges.
 */
using System;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace Common.Shared.Services
{
    public class ServiceInstallerExtension : ServiceInstaller
    {
        /// <summary>
        /// The numeric values match the action types the service control manager accepts in failure
        /// actions.
        /// </summary>
        public enum eRecoverAction
        {
            None = 0,            // No Action
            Restart = 1,         // Restart Service
            Reboot = 2,            // Reboot
            RunCommand = 3         // Run Command
        }


        /// <summary>
        /// This is also the constructor's default for ResetFailCountAfterInSeconds.
        /// </summary>
        private const int ServiceNoChange = -1;                // No Change return value when setting a values

        private const int ServiceConfigFailureActions = 0x2;    // Mode for setting failure actions
        private const int ServiceControlManagerAllAccess = 983103;
        private const int ServiceAllAccess = 983551;               // Permission value that allows anything

        private const int TokenAdjustPrivileges = 0x0020;        // Processtoken Adjustment permission
        private const int TokenQuery = 0x0008;                    // Processtoke Query permission

        private const int SEPrivilegeEnabled = 0x00000002;        // Privilege Set value to enable

        private const int ErrorAccessDenied = 0x00000005;

        /// <summary>
        /// LookupPrivilegeValue resolves this name to a LUID. Windows requires the privilege
        /// enabled in the process token before a reboot failure action can be set.
        /// </summary>
        private const string SEShutdownName = "SeShutdownPrivilege";


        [DllImport("advapi32.dll", EntryPoint = "OpenSCManager")]
        private static extern IntPtr OpenServiceControlManager(string lpMachineName, string lpDatabaseName, int dwDesiredAccess);

        [DllImport("advapi32.dll")]
        private static extern bool CloseServiceHandle(IntPtr hSCObject);

        [DllImport("advapi32.dll")]
        private static extern IntPtr LockServiceDatabase(IntPtr hSCManager);

        [DllImport("advapi32.dll")]
        private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, int dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig2")]
        private static extern bool ChangeServiceFailureActions(IntPtr hService, int dwInfoLevel, [MarshalAs(UnmanagedType.Struct)] ref ServiceFailureActions lpInfo);

        [DllImport("advapi32.dll")]
        private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, ref IntPtr tokenHandle);

        [DllImport("advapi32.dll")]
        private static extern bool LookupPrivilegeValue(string lpSystemName, string lpName, ref long lpLuid);

        [DllImport("advapi32.dll")]
        private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, [MarshalAs(UnmanagedType.Struct)] ref TokenPrivileges newState, int bufferLength, IntPtr previousState, ref int returnLength);

        [DllImport("advapi32.dll")]
        private static extern bool UnlockServiceDatabase(IntPtr hSCManager);

        [DllImport("kernel32.dll")]
        private static extern int GetLastError();

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hndl);


        private class FailureAction
        {
            public eRecoverAction Type { get; set; }
            public int Delay { get; set; }
        }

        /// <summary>
        /// Mirrors TOKEN_PRIVILEGES with room for exactly one entry, so PrivilegeCount can only
        /// describe a single privilege.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokenPrivileges
        {
            public int PrivilegeCount;
            public LuidAndAttributes Privileges;
        }

        private struct LuidAndAttributes
        {
            public long Luid;
            public int Attributes;
        }

        /// <summary>
        /// This sequential layout mirrors SERVICE_FAILURE_ACTIONS for ChangeServiceConfig2 at level
        /// ServiceConfigFailureActions. Actions is the entry count, and ActionsPtr holds the
        /// address of the action array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ServiceFailureActions
        {
            public int ResetPeriod;
            public string RebootMessage;
            public string FailCommand;
            public int Actions;
            public int ActionsPtr;
        }


        public ServiceInstallerExtension()
        {
            StartAfterInstall = false;
            ResetFailCountAfterInSeconds = ServiceNoChange;
            FailRebootMessage = null;
            FailRunCommand = null;

            // Committed is raised after the install transaction commits, so the service is
            // registered before StartIfNeeded tries to start it.
            Committed += StartIfNeeded;
        }

        public bool StartAfterInstall { get; set; }
        public int ResetFailCountAfterInSeconds { get; set; }
        public string FailRebootMessage { get; set; }
        public string FailRunCommand { get; set; }


        private void StartIfNeeded(object sender, InstallEventArgs e)
        {
            if (!StartAfterInstall)
                return;

            // The bool from Start is discarded, since ServiceHandler logs a failed start itself.
            // An exception from the ServiceHandler constructor, however, propagates out of the
            // Committed handler.
            using (ServiceHandler sh = new ServiceHandler(ServiceName))
            {
                sh.Start(2000);
            }
        }
    }
}
