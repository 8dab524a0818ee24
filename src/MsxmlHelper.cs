using System;
using System.IO;
using Microsoft.Win32;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// MSXML6 helper that obtains info about MSXML6 installations.
    /// </summary>
    internal static class MsxmlHelper
    {
        /// <summary>
        /// Determines whether MSXML6 is installed.
        /// </summary>
        /// <returns>
        /// true if MSXML6 is installed
        /// </returns>
        public static bool IsInstalled()
        {
            bool installed;

            // From major version 6 on, the check is based on the version alone and skips the
            // registry.
            Version ver = Environment.OSVersion.Version;
            if (ver.Major >= 6)
            {
                // Vista / Win2008 and above have msxml6. We treat it as installed because Environment.Version doesn't differentiate Workstation and Server
                installed = true;
            }
            else
            {
                installed = false;
                // CLSID_DOMDocument60
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\{88d96a05-f192-11d4-a65f-0040963251e5}\InProcServer32"))
                {
                    if (key != null)
                    {
                        // default value is path to msxml6 dll
                        string msxmlPath = key.GetValue(string.Empty) as string;
                        if (!string.IsNullOrEmpty(msxmlPath))
                        {
                            // The registered path may contain environment variables, so it is
                            // expanded before the file check.
                            msxmlPath = Environment.ExpandEnvironmentVariables(msxmlPath);
                            if (File.Exists(msxmlPath))
                            {
                                installed = true;
                            }
                        }
                    }
                }
            }

            return installed;
        }
    }
}
