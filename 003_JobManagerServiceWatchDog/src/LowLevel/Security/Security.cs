/*
 * Obtains Windows access tokens from a running process or from the user logged on to a console
 * session, and duplicates them into primary tokens owned by SafeSecurityTokenHandle. The second
 * namespace declares the sequential interop layouts, enums and process creation flags these native
 * calls use. Their field order and values must mirror the native definitions.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace JobManager.Service.WatchDog.LowLevel.Security
{
    /// <summary>
    /// A handle value of 0 or -1 counts as invalid, so ReleaseHandle is never called for it.
    /// </summary>
    public class SafeSecurityTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Used by the interop marshaller for out parameters; the handle is owned, so CloseHandle
        /// runs on release.
        /// </summary>
        public SafeSecurityTokenHandle()
            : base(true)
        {
        }

        public SafeSecurityTokenHandle(IntPtr preexistingHandle, bool ownsHandle)
            : base(ownsHandle)
        {
            SetHandle(preexistingHandle);
        }

        protected override bool ReleaseHandle()
        {
            return NativeMethods.CloseHandle(handle);
        }

        /// <summary>
        /// Returns a separate handle that the caller owns. It must be disposed independently of
        /// this one.
        /// </summary>
        public SafeSecurityTokenHandle CreateDuplicate()
        {
            // Length must equal the marshalled struct size. A zero lpSecurityDescriptor and a
            // false bInheritHandle keep default security and stop child processes from inheriting
            // the handle.
            var securityAttributes = new SECURITY_ATTRIBUTES { Length = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES)) };

            SafeSecurityTokenHandle safeSecurityTokenHandle;
            // Requests a primary token with AssignPrimary, Duplicate and Query access, the rights
            // needed to assign it to a new process.
            NativeMethods.DuplicateTokenEx(this, TokenAccessLevels.AssignPrimary | TokenAccessLevels.Duplicate | TokenAccessLevels.Query, ref securityAttributes, SECURITY_IMPERSONATION_LEVEL.SecurityIdentification, TOKEN_TYPE.TokenPrimary, out safeSecurityTokenHandle);

            return safeSecurityTokenHandle;
        }
    }

    public static class SecurityToken
    {
        public static SafeSecurityTokenHandle GetFromProcess(System.Diagnostics.Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // An exited process yields null instead of a token, so callers must check for null.
            if (process.HasExited)
            {
                return null;
            }

            SafeSecurityTokenHandle securityToken;
            // Only Duplicate access is requested, so this token serves as the source for
            // CreateDuplicate rather than being used directly.
            NativeMethods.OpenProcessToken(process.Handle, TokenAccessLevels.Duplicate, out securityToken);

            return securityToken;
        }

        public static SafeSecurityTokenHandle GetFromConsoleSession(int consoleSessionId)
        {
            SafeSecurityTokenHandle securityToken;
            // Gives the primary token of the user logged on to the given session id.
            NativeMethods.WTSQueryUserToken(consoleSessionId, out securityToken);

            return securityToken;
        }
    }
}

namespace JobManager.Service.WatchDog
{
    /// <summary>
    /// The field order must stay as is for native code; bInheritHandle is marshalled as a 4-byte
    /// BOOL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_ATTRIBUTES
    {
        public int Length;
        public IntPtr lpSecurityDescriptor;
        [MarshalAs(UnmanagedType.Bool)]
        public bool bInheritHandle;
    }

    /// <summary>
    /// Two 32-bit halves of a 64-bit identifier, low part first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LUID
    {
        public Int32 LowPart;
        public Int32 HighPart;
    }

    /// <summary>
    /// Only the member that is used is declared; its numeric value must equal the native constant.
    /// </summary>
    internal enum SECURITY_IMPERSONATION_LEVEL
    {
        SecurityIdentification = 1
    }

    internal enum TOKEN_TYPE
    {
        TokenPrimary = 1
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct PROCESS_INFORMATION
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public int dwProcessId;
        public int dwThreadId;
    }

    /// <summary>
    /// The Unicode charset makes the string fields marshal as wide strings. cb must be set to the
    /// marshalled size before use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct STARTUPINFO
    {
        public int cb;
        public String lpReserved;
        public String lpDesktop;
        public String lpTitle;
        public int dwX;
        public int dwY;
        public int dwXSize;
        public int dwYSize;
        public int dwXCountChars;
        public int dwYCountChars;
        public int dwFillAttribute;
        public int dwFlags;
        public short wShowWindow;
        public short cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }

    /// <summary>
    /// Flag values combine with bitwise OR, for example CreateUnicodeEnvironment | CreateNoWindow.
    /// </summary>
    [Flags]
    internal enum ProcessCreationFlags : uint
    {
        CreateUnicodeEnvironment = 0x00000400,
        NormalPriorityClass = 0x00000020,
        CreateNoWindow = 0x08000000
    }
}
