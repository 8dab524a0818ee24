using System;
using System.Runtime.InteropServices;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// The kernel32 P/Invoke declarations that Library, NativeMethodsWrapper and OSVer call.
    /// The library is named without ".dll" so that Mono does not map it onto its own runtime.
    /// </summary>
    internal static class NativeMethods
    {
        // ------------------------------------------------------------------
        // Declares.
        // ------------------------------------------------------------------

        /// <summary>
        /// The OSVERSIONINFOEX structure (ANSI form) of GetVersionEx.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct OSVERSIONINFOEX
        {
            public uint dwOSVersionInfoSize;
            public uint dwMajorVersion;
            public uint dwMinorVersion;
            public uint dwBuildNumber;
            public uint dwPlatformId;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;

            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// The SYSTEM_INFO structure of GetSystemInfo and GetNativeSystemInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        }

        // ------------------------------------------------------------------
        // Methods.
        // ------------------------------------------------------------------

        /// <summary>
        /// Loads a library; returns its handle, or zero on failure.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Gets the address of an export by name; zero on failure.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        /// <summary>
        /// Releases a library handle; true on success.
        /// </summary>
        [DllImport("kernel32")]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Fills the version structure, whose size field must be set; false on failure.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool GetVersionEx(ref OSVERSIONINFOEX osvi);

        /// <summary>
        /// Gets the system information of the OS, even under WOW64.
        /// </summary>
        [DllImport("kernel32")]
        public static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// Gets the system information as the current process sees it.
        /// </summary>
        [DllImport("kernel32")]
        public static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);
    }
}
