using System;
using Microsoft.Win32;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// PowerShell helper that obtains info about powershell.
    /// </summary>
    internal static class PSHelper
    {
        /// <summary>
        /// Determines whether PowerShell is installed.
        /// </summary>
        /// <returns>
        /// true if PowerShell is installed; false otherwise.
        /// </returns>
        public static bool IsInstalled()
        {
            bool installed = false;
            // Only the version-1 key is looked at; Install must be a DWORD equal to 1.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\PowerShell\1"))
            {
                if (key != null)
                {
                    object val = key.GetValue("Install");
                    // A string or any other non-int value counts as not installed.
                    if (val != null && val is int && (int)val == 1)
                    {
                        installed = true;
                    }
                }
            }

            return installed;
        }

        /// <summary>
        /// Obtains the version number of the installed PowerShell.
        /// </summary>
        /// <returns>
        /// The installed Powershell version: such as 1.0.0.0; null is returned if there's no powershell installed.
        /// </returns>
        public static Version GetPSVersion()
        {
            Version ver = null;
            // Returns null when the key or value is missing or empty, or when the text does not
            // parse as a version.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\PowerShell\1\PowerShellEngine"))
            {
                if (key != null)
                {
                    string strVer = key.GetValue("PowerShellVersion") as string;
                    if (!string.IsNullOrEmpty(strVer))
                    {
                        try
                        {
                            // A malformed version string throws here; the catch turns that into a
                            // null result.
                            ver = new Version(strVer);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return ver;
        }

        /// <summary>
        /// Determines whether PowerShell 2.0 is installed.
        /// </summary>
        /// <returns>
        /// true if PowerShell 2.0 or later is installed; false otherwise.
        /// </returns>
        public static bool IsPS2Installed()
        {
            Version ver = PSHelper.GetPSVersion();
            // For example, "2.0" or "3.0" passes, "1.0" does not, and a missing version fails.
            return ver != null && ver >= new Version(2, 0);
        }

        /// <summary>
        /// Turn on the PowerShell Server(PSSH); only checks the OS version.
        /// </summary>
        public static void TurnOnPS()
        {
            // The result of the version check is thrown away, so this method has no effect.
            OSVer.IsVistaOrServer2008();
        }
    }
}
