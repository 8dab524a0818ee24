using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// Helpers that wrap win32 error checking. 
    /// </summary>
    internal static class Win32Err
    {
        // ------------------------------------------------------------------
        // Methods.
        // ------------------------------------------------------------------

        /// <summary>
        /// Throws Win32 exception on failure for a bool expression.
        /// </summary>
        /// <param name="expr">The expression to check.</param>
        public static void ChkBool(bool expr)
        {
            if (!expr)
            {
                // Must be called straight after the failing P/Invoke, before anything else can
                // overwrite the last error.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Throws Win32 exception on failure for a Win32 error code.
        /// </summary>
        /// <param name="win32Error">The Win32 error code.</param>
        public static void ChkWin32(int win32Error)
        {
            if (win32Error != 0)
            {
                throw new Win32Exception(win32Error);
            }
        }

        /// <summary>
        /// Throws a exception on failure for a HRESULT error code.
        /// </summary>
        /// <param name="hr">The HRESULT error code.</param>
        public static void ChkHR(int hr)
        {
            // Only negative values count as failure, so positive success codes such as S_FALSE
            // pass.
            if (Win32Err.FailedHR(hr))
            {
                Marshal.ThrowExceptionForHR(hr);
            }
        }

        /// <summary>
        /// Determines wheather a HRESULT indicates failure.
        /// </summary>
        /// <param name="hr">The HRESULT to check.</param>
        /// <returns>True if the hr failed; false otherwise.</returns>
        public static bool FailedHR(int hr)
        {
            // The high bit is the severity bit, so any HRESULT with it set is negative as an int.
            return hr < 0;
        }
    }
}
