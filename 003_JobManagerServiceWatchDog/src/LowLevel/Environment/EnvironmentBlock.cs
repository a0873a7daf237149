/*
 * Builds a native environment block from a user's security token. The block is wrapped so that
 * releasing the handle frees it with DestroyEnvironmentBlock.
 */
using JobManager.Service.WatchDog.LowLevel.Security;
using Microsoft.Win32.SafeHandles;

namespace JobManager.Service.WatchDog.LowLevel.Environment
{
    public class SafeEnvironmentBlockHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Used by the interop marshaller to fill out parameters; the block is owned and freed on
        /// release.
        /// </summary>
        public SafeEnvironmentBlockHandle()
            : base(true)
        {
        }

        /// <summary>
        /// When ownsHandle is false, disposing the wrapper leaves the native block alone.
        /// </summary>
        public SafeEnvironmentBlockHandle(System.IntPtr preexistingHandle, bool ownsHandle)
            : base(ownsHandle)
        {
            SetHandle(preexistingHandle);
        }

        protected override bool ReleaseHandle()
        {
            return NativeMethods.DestroyEnvironmentBlock(handle);
        }
    }

    public static class EnvironmentBlock
    {
        public static SafeEnvironmentBlockHandle Create(SafeSecurityTokenHandle securityToken)
        {
            SafeEnvironmentBlockHandle environmentBlock;
            // The false argument asks for a block without the current process's environment
            // inherited.
            NativeMethods.CreateEnvironmentBlock(out environmentBlock, securityToken, false);
            return environmentBlock;
        }
    }
}
