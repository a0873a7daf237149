using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using JobManager.Service.WatchDog.LowLevel.Environment;
using JobManager.Service.WatchDog.LowLevel.Security;

namespace JobManager.Service.WatchDog
{
    /// <summary>
    /// Process calls; as a service (session 0) it starts programs with the console user's token.
    /// </summary>
    public class ProcessInvoker : IProcessInvoker
    {
        public void WaitForExit(Process process)
        {
            process.WaitForExit();
        }

        public void KillProcess(Process process)
        {
            process.Kill();
        }

        public Process StartProcessInCurrentConsoleSession(string executablePath, string commandLineArgs = "")
        {
            // Off Windows there are no console sessions: the program starts in the watch dog's own.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return Process.Start(new ProcessStartInfo(executablePath, commandLineArgs) { UseShellExecute = false });
            }

            // Interactively the watch dog already runs in the user's session and uses its own token.
            using (var token = Environment.UserInteractive
                       ? SecurityToken.GetFromProcess(Process.GetCurrentProcess())
                       : SecurityToken.GetFromConsoleSession(NativeMethods.WTSGetActiveConsoleSessionId()))
            using (var primaryToken = token.CreateDuplicate())
            using (var environment = EnvironmentBlock.Create(primaryToken))
            {
                var attributes = new SECURITY_ATTRIBUTES { Length = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES)) };
                var startupInfo = new STARTUPINFO { cb = Marshal.SizeOf(typeof(STARTUPINFO)), lpDesktop = @"winsta0\default" };
                var commandLine = new StringBuilder($"\"{executablePath}\" {commandLineArgs}");
                if (!NativeMethods.CreateProcessAsUser(primaryToken, executablePath, commandLine, ref attributes, ref attributes, false,
                        ProcessCreationFlags.CreateUnicodeEnvironment | ProcessCreationFlags.NormalPriorityClass | ProcessCreationFlags.CreateNoWindow,
                        environment, Path.GetDirectoryName(executablePath), ref startupInfo, out var processInformation))
                {
                    throw new Win32Exception();
                }

                NativeMethods.CloseHandle(processInformation.hThread);
                NativeMethods.CloseHandle(processInformation.hProcess);
                return Process.GetProcessById(processInformation.dwProcessId);
            }
        }
    }
}
