/*
 * Writes the PowerShell values that PSHelper reads under HKLM, then checks how it reads and
 * compares them. Dispose removes the key after each test.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Tests
{
    /// <summary>
    /// Writes the values that PSHelper reads to the registry (Mono keeps one in files) and removes them.
    /// </summary>
    public class PSHelperTests : IDisposable
    {
        private const string KeyPath = @"SOFTWARE\Microsoft\PowerShell\1";

        public void Dispose()
        {
            // With false, a missing key does not throw, so cleanup works even when a test never
            // created it.
            Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
        }

        [Fact]
        public void InstallCountsOnlyAsTheNumberOne()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                // Only a numeric 1 makes IsInstalled true; the string "1" does not.
                key.SetValue("Install", 1);
                Assert.True(PSHelper.IsInstalled());

                key.SetValue("Install", "1");
                Assert.False(PSHelper.IsInstalled());
            }
        }

        [Fact]
        public void TheVersionIsReadAndComparedWithTwo()
        {
            // A missing key gives null.
            Assert.Null(PSHelper.GetPSVersion());

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath + @"\PowerShellEngine"))
            {
                key.SetValue("PowerShellVersion", "2.0");
                Assert.Equal(new Version(2, 0), PSHelper.GetPSVersion());

                key.SetValue("PowerShellVersion", "not a version");
                // A value that does not parse as a version also gives null instead of throwing.
                Assert.Null(PSHelper.GetPSVersion());

                key.SetValue("PowerShellVersion", "1.0");
                // Version 1.0 fails and 3.0 passes, so IsPS2Installed accepts any version of at
                // least 2.
                Assert.False(PSHelper.IsPS2Installed());

                key.SetValue("PowerShellVersion", "3.0");
                Assert.True(PSHelper.IsPS2Installed());
            }
        }
    }
}
