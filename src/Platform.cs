using System;
using System.Runtime.InteropServices;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// Platform detection.
    /// </summary>
    internal static class Platform
    {
        /// <summary>
        /// Determines whether the process is an x86 process.
        /// </summary>
        /// <returns>
        /// true if the process is an x86 process and false otherwise.
        /// </returns>
        public static bool IsX86()
        {
            // The pointer size of the running process decides this, so a 32-bit process reports
            // x86 even on a 64-bit OS. OSVer.IsX64 gives the OS answer.
            return Marshal.SizeOf(IntPtr.Zero) == 4;
        }

        /// <summary>
        /// Determines whether the process is an x64 process.
        /// </summary>
        /// <returns>
        /// true if the process is an x64 process and false otherwise.
        /// </returns>
        public static bool IsX64()
        {
            return Marshal.SizeOf(IntPtr.Zero) == 8;
        }
    }
}
