using System.Runtime.InteropServices;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// A helper wrapper class encapsulates some P/Invocations to mscorlib to get 
    /// rid of the CAS (Code Access Security) issue.
    /// </summary>
    internal static class NativeMethodsWrapper
    {
        /// <summary>
        /// Get the type of product. VER_NT_WORKSTATION = 1
        /// </summary>
        public static byte GetOSProductType()
        {
            // The size field must be set before the call, or GetVersionEx rejects the structure.
            NativeMethods.OSVERSIONINFOEX osvi = new NativeMethods.OSVERSIONINFOEX();
            osvi.dwOSVersionInfoSize = (uint)Marshal.SizeOf(typeof(NativeMethods.OSVERSIONINFOEX));
            // Throws a Win32Exception carrying the last error if the call fails.
            Win32Err.ChkBool(NativeMethods.GetVersionEx(ref osvi));
            return osvi.wProductType;
        }

        /// <summary>
        /// Gets a value indicating whether the current OS is workstation.
        /// </summary>
        public static bool IsOSWorkstation()
        {
            // VER_NT_WORKSTATION
            return GetOSProductType() == 1;
        }
    }
}
