using System;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// Helpers that wrap OS version & SP level checking as well providing the wrapper to  
    /// version checking apis which may cause CAS (Code Access Security) issue. 
    /// </summary>
    internal static class OSVer
    {
        // ------------------------------------------------------------------
        // Declares.
        // ------------------------------------------------------------------
        public enum PlatformType
        {
            // The x86 32-bit platform.
            X86,

            // The x64 platform.
            AMD64,

            // The IA64 platform.
            IA64,

            // Unknown platform.
            Unknown
        }

        // ------------------------------------------------------------------
        // Methods.
        // ------------------------------------------------------------------

        /// <summary>
        /// Gets the platform.
        /// </summary>
        /// <returns>
        /// x86/x64/ia64; IA64 is not supported in Win2000 or earlier version.
        /// </returns>
        public static PlatformType GetPlatform()
        {
            // GetNativeSystemInfo reports the real architecture even from a 32-bit process under
            // WOW64; the plain call would report x86 there.
            NativeMethods.SYSTEM_INFO info = new NativeMethods.SYSTEM_INFO();

            // Note: Win2000 and below doesn't support x64 platform.
            // Win2003 server release is 5.2 (x64 release is 5.2 too)
            if (OSVer.IsXpOrAbove())
            {
                NativeMethods.GetNativeSystemInfo(ref info);
            }
            else
            {
                NativeMethods.GetSystemInfo(ref info);
            }

            PlatformType platform;

            // Any architecture code not listed here maps to Unknown.
            switch (info.wProcessorArchitecture)
            {
                case 9: // PROCESSOR_ARCHITECTURE_AMD64
                    platform = PlatformType.AMD64;
                    break;

                case 6: // PROCESSOR_ARCHITECTURE_IA64
                    platform = PlatformType.IA64;
                    break;

                case 0: // PROCESSOR_ARCHITECTURE_INTEL
                    platform = PlatformType.X86;
                    break;

                default:
                    platform = PlatformType.Unknown;
                    break;
            }

            return platform;
        }

        /// <summary>
        /// Gets a value indicating whether the OS is 32 or 64 bit.
        /// </summary>
        /// <returns>
        /// True if OS is 64 bit and false if it's 32 bit.
        /// </returns>
        public static bool IsX64()
        {
            // Unlike Platform.IsX64, this looks at the OS architecture, not the current process.
            PlatformType platform = OSVer.GetPlatform();
            return platform == PlatformType.IA64 || platform == PlatformType.AMD64;
        }

        /// <summary>
        /// Gets a value indicating whether it's windows vista or above.
        /// </summary>
        public static bool IsVistaOrAbove()
        {
            return Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>
        /// Gets a value indicating whether it's XP or above.
        /// </summary>
        public static bool IsXpOrAbove()
        {
            Version version = Environment.OSVersion.Version;

            // XP is at 5.1, but difference between them and 2003 release is negligible.
            return (version.Major == 5 && version.Minor >= 1) ||
                    version.Major >= 6;
        }

        /// <summary>
        /// Gets a value indicating whether it's Windows Vista (client).
        /// </summary>
        public static bool IsVista()
        {
            Version version = Environment.OSVersion.Version;
            // Version 6.0 covers both client and server editions, so the product type check keeps
            // only the client one.
            return version.Major == 6 && version.Minor == 0 && NativeMethodsWrapper.IsOSWorkstation();
        }

        /// <summary>
        /// Gets a value indicating whether it's Windows Vista or Windows Server 2008.
        /// </summary>
        public static bool IsVistaOrServer2008()
        {
            Version version = Environment.OSVersion.Version;
            // True for both client and server editions at version 6.0.
            return version.Major == 6 && version.Minor == 0;
        }

        /// <summary>
        /// Gets a value indicating whether it's windows 7 or above.
        /// </summary>
        public static bool IsWin7OrAbove()
        {
            Version version = Environment.OSVersion.Version;
            // For example, 6.1 and 10.0 pass, 6.0 does not.
            return (version.Major == 6 && version.Minor >= 1) || version.Major > 6;
        }

        /// <summary>
        /// Gets a value indicating whether it's windows 8 or above.
        /// </summary>
        public static bool IsWin8OrAbove()
        {
            Version version = Environment.OSVersion.Version;
            // For example, 6.2 and 10.0 pass, 6.1 does not.
            return (version.Major == 6 && version.Minor >= 2) || version.Major > 6;
        }
    }
}
