/*
 * Starts a command line as the user logged on at the physical console, for a process such as a
 * service that runs under another account. LaunchProcess finds the console session and takes that
 * user's token from the session or, failing that, from the session's explorer process. It turns
 * the token into a primary token, builds the user's environment block and passes both to
 * CreateProcessAsUser. A step yielding a zero handle ends the launch silently, while the private
 * helpers throw with the Win32 error code. The nested structs and enums mirror the Win32 layouts
 * and values the imported functions expect.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Linq;

namespace Common.Business.Helpers;

public class RunProcessOnDesktopSessionHelper
{
    // Added ENUMs, STRUCTs, and constants
    public enum SecurityImpersonationLevel
    {
        /// <summary>
        /// Values 0 to 3 in this order match the Win32 impersonation levels passed to
        /// DuplicateTokenEx.
        /// </summary>
        SecurityAnonymous,
        SecurityIdentification,
        SecurityImpersonation,
        SecurityDelegation
    }

    /// <summary>
    /// Field order and types must match the Win32 SECURITY_ATTRIBUTES layout; callers set nLength
    /// to the marshaled size.
    /// </summary>
    public struct SecurityAttributes
    {
        public uint   nLength;
        public IntPtr lpSecurityDescriptor;
        public bool   bInheritHandle;
    }

    public enum TokenType
    {
        /// <summary>
        /// Numbering starts at 1 to match the Win32 token type values; TokenPrimary is the kind
        /// CreateProcessAsUser needs.
        /// </summary>
        TokenPrimary = 1,
        TokenImpersonation
    }

    public struct ProcessInformation
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public uint   dwProcessId;
        public uint   dwThreadId;
    }

    public struct Startupinfo
    {
        public uint   cb;
        public string lpReserved;
        public string lpDesktop;
        public string lpTitle;
        public uint   dwX;
        public uint   dwY;
        public uint   dwXSize;
        public uint   dwYSize;
        public uint   dwXCountChars;
        public uint   dwYCountChars;
        public uint   dwFillAttribute;
        public uint   dwFlags;
        public short  wShowWindow;
        public short  cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }

    public struct Profileinfo
    {
        public int     dwSize;
        public int     dwFlags;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string  lpUserName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string  lpProfilePath;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string  lpDefaultPath;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string  lpServerName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string  lpPolicyPath;
        public IntPtr  hProfile;
    }

    /// <summary>
    /// These are wShowWindow values, applied only because STARTF_USESHOWWINDOW is set in the
    /// startup flags.
    /// </summary>
    const short SW_SHOW                 = 1;
    const short SW_SHOWMAXIMIZED        = 7;

    /// <summary>
    /// Token access rights combined when duplicating; OpenProcessToken asks only for
    /// TOKEN_DUPLICATE.
    /// </summary>
    const int   TOKEN_QUERY             = 0x00000008;
    const int   TOKEN_DUPLICATE         = 0x00000002;
    const int   TOKEN_ASSIGN_PRIMARY    = 0x00000001;


    const int   GENERIC_ALL_ACCESS      = 0x10000000;
    const int   STARTF_USESHOWWINDOW    = 0x00000001;
    const int   STARTF_FORCEONFEEDBACK  = 0x00000040;
    const int   NORMAL_PRIORITY_CLASS   = 0x0020;
    const int   CREATE_NEW_CONSOLE      = 0x00000010;
    const int   CREATE_UNICODE_ENVIRONMENT = 0x00000400;
    const int   CREATE_NO_WINDOW           = 0x08000000;

    const string gs_EXPLORER            = "explorer";

    // Added Win32 API functions
    [DllImport("advapi32.dll", EntryPoint = "CreateProcessAsUser", SetLastError = true, CharSet = CharSet.Auto)]
    static extern bool CreateProcessAsUser(
        IntPtr hToken,
        string lpApplicationName,
        string lpCommandLine,
        ref SecurityAttributes lpProcessAttributes,
        ref SecurityAttributes lpThreadAttributes,
        bool bInheritHandles,
        uint dwCreationFlags,
        IntPtr lpEnvironment,
        string lpCurrentDirectory,
        ref Startupinfo lpStartupInfo,
        ref ProcessInformation lpProcessInformation
    );

    [DllImport("advapi32.dll", EntryPoint = "DuplicateTokenEx", SetLastError = true, CharSet = CharSet.Auto)]
    public extern static bool DuplicateTokenEx(
        IntPtr hExistingToken,
        uint dwDesiredAccess,
        ref SecurityAttributes lpTokenAttributes,
        SecurityImpersonationLevel ImpersonationLevel,
        TokenType TokenType,
        ref IntPtr phNewToken
    );

    [DllImport("advapi32.dll", SetLastError = true)]
    static extern bool OpenProcessToken(
        IntPtr ProcessHandle, 
        int DesiredAccess,
        ref IntPtr TokenHandle
    );

    /// <summary>
    /// bInherit is passed as false, so the block holds the user's own variables without the calling
    /// process's environment mixed in.
    /// </summary>
    [DllImport("userenv.dll", SetLastError = true)]
    static extern bool CreateEnvironmentBlock(
        ref IntPtr lpEnvironment,
        IntPtr hToken,
        bool bInherit
    );
    [DllImport("userenv.dll", SetLastError = true)]
    static extern bool DestroyEnvironmentBlock(
        IntPtr lpEnvironment
    );

    [DllImport("kernel32.dll")]
    static extern uint WTSGetActiveConsoleSessionId();

    [DllImport("Wtsapi32.dll")]
    static extern uint WTSQueryUserToken(
        uint sessionId,
        ref IntPtr phToken
    );

    public static void LaunchProcess(string psCmdLine)
    {

        IntPtr hUserToken;
        hUserToken = new IntPtr(0);

        IntPtr hEnvironment;
        hEnvironment = new IntPtr(0);


        // This is the session attached to the physical console, whose user gets the new process.
        uint dwSessionId = WTSGetActiveConsoleSessionId();

        WTSQueryUserToken(dwSessionId, ref hUserToken); // if we running under service in ssision 0 - this will fail

        // A zero token means the query failed, so the token is taken from the explorer process in
        // the same session instead.
        if (hUserToken.Equals(IntPtr.Zero))
        {
            // try to get it via explorer.exe
            var processes = Process.GetProcessesByName(gs_EXPLORER);
            // No explorer process means no desktop shell is running, so nothing is launched.
            if (processes.Length == 0)
            {
                // not logged in
                return;
            }

            // First throws if none of the explorer processes runs in the console session.
            Process userProcess = processes.First(p => p.SessionId == dwSessionId);

            // obtain the process handle of the explorer.exe process
            Process explorerProcess = userProcess;

            // GetPrimaryToken throws when the token cannot be opened or duplicated.
            hUserToken = GetPrimaryToken(explorerProcess.Id);
        }
        else
        {
            //are we running under Local System?
            //this is needed to impersonate a normal user."
            hUserToken = DuplicateToken(hUserToken);
        }

        // Reached with zero when DuplicateToken fails, since it returns zero instead of throwing.
        if (hUserToken.Equals(IntPtr.Zero))
        {
            return;
        }

        // The environment block must come from the user's token so the new process sees that
        // user's variables and profile paths.
        hEnvironment = GetEnvironmentBlock(hUserToken);

        if (hEnvironment.Equals(IntPtr.Zero))
        {
            return;

        }

        LaunchProcessAsUser(psCmdLine, hUserToken, hEnvironment);

        // The block belongs to this method and is freed once CreateProcessAsUser has returned.
        DestroyEnvironmentBlock(hEnvironment);
    }

    //Private Functions

    private static IntPtr DuplicateToken(IntPtr Pi_Token)
    {
        // Left at zero when DuplicateTokenEx fails, which LaunchProcess treats as an unavailable
        // token.
        var qNewToken = IntPtr.Zero;
        // nLength must carry the marshaled struct size for the API to accept the attributes.
        var SA  = new SecurityAttributes { nLength = (uint)Marshal.SizeOf(new SecurityAttributes()) };

        // Duplicates as a primary token with assign, duplicate and query rights, because
        // CreateProcessAsUser takes a primary token.
        bool retVal = DuplicateTokenEx(Pi_Token,
                                       TOKEN_ASSIGN_PRIMARY | TOKEN_DUPLICATE | TOKEN_QUERY,
                                       ref SA,
                                       SecurityImpersonationLevel.SecurityIdentification,
                                       TokenType.TokenPrimary, 
                                       ref qNewToken);

        return qNewToken;
    }

    private static IntPtr GetPrimaryToken(int Pi_ProcessId)
    {
        var Ll_Token = IntPtr.Zero;
        var Ll_NewToken = IntPtr.Zero;
        var LO_SA = new SecurityAttributes();
        bool Ll_Result = false;
        // GetProcessById throws if the explorer process has exited since it was found.
        var Lo_Prc = Process.GetProcessById(Pi_ProcessId);
        // Only duplicate rights are requested on the source token, since it serves only as the
        // input to DuplicateTokenEx.
        Ll_Result = OpenProcessToken(Lo_Prc.Handle,
                                     TOKEN_DUPLICATE,
                                     ref Ll_Token);

        if (Ll_Result)
        {

            LO_SA  = new SecurityAttributes {  nLength = (uint)Marshal.SizeOf(LO_SA) };

            Ll_Result = DuplicateTokenEx(Ll_Token,
                                         TOKEN_ASSIGN_PRIMARY | TOKEN_DUPLICATE | TOKEN_QUERY,
                                         ref LO_SA,
                                         SecurityImpersonationLevel.SecurityIdentification,
                                         TokenType.TokenPrimary, ref Ll_NewToken);

            if (!Ll_Result)
            {
                // The error messages carry the Win32 code from the failing call; SetLastError on
                // the imports makes that code readable here.
                throw new Exception($"CreateProcessAsUser DuplicateTokenEx Error: {Marshal.GetLastWin32Error()}");
            }
        }
        else
        {
            throw new Exception($"CreateProcessAsUser OpenProcessToken Error: {Marshal.GetLastWin32Error()}");
        }

        return Ll_NewToken;
    }

    private static IntPtr GetEnvironmentBlock(IntPtr Pi_Token)
    {
        var Ll_EnvBlock = IntPtr.Zero;
        var Ll_Result = CreateEnvironmentBlock(ref Ll_EnvBlock, Pi_Token, false);

        if (!Ll_Result)
        {
            throw new Exception($"CreateEnvironmentBlock Error: {Marshal.GetLastWin32Error()}");
        }

        return Ll_EnvBlock;
    }

    private static void LaunchProcessAsUser(string Ps_CmdLine, IntPtr Pi_Token, IntPtr Pi_EnvBlock)
    {
        bool lb_Ret = false;
        var LOB_PRINFO  = new ProcessInformation();
        var LOB_SAP = new SecurityAttributes { nLength = (uint)Marshal.SizeOf(new SecurityAttributes()) };
        var LOB_SAT = new SecurityAttributes { nLength = (uint)Marshal.SizeOf(new SecurityAttributes()) };
        // cb gives the struct size. STARTF_USESHOWWINDOW makes wShowWindow take effect, and
        // STARTF_FORCEONFEEDBACK shows the busy cursor while the program starts.
        var LOB_SI  = new Startupinfo       { cb = (uint)Marshal.SizeOf(new Startupinfo()), lpDesktop = null, dwFlags = STARTF_USESHOWWINDOW | STARTF_FORCEONFEEDBACK, wShowWindow = SW_SHOW };
        // The block from CreateEnvironmentBlock is Unicode, so CREATE_UNICODE_ENVIRONMENT must be
        // set or it would be misread.
        uint Ll_CrFlags = CREATE_UNICODE_ENVIRONMENT;
        // With a null application name, the program is taken from the first token of the command
        // line, so a path with spaces has to be quoted by the caller.
        lb_Ret = CreateProcessAsUser(Pi_Token, null, Ps_CmdLine, ref LOB_SAP, ref LOB_SAT, true, Ll_CrFlags, Pi_EnvBlock, null, ref LOB_SI, ref LOB_PRINFO);

        if (!lb_Ret)
        {
            throw new Exception($"CreateProcessAsUser Error: {Marshal.GetLastWin32Error()}");
        }
    }
}
