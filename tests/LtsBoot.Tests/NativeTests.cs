/*
 * Drives OSVer, NativeMethodsWrapper and Library through the kernel32 imports. The tests load the
 * C library libc.so.6 and call its abs export through a delegate.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xunit;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Tests
{
    /// <summary>
    /// Runs through kernel32: Windows' own, or the stand-in of stubs/ beside the test assembly.
    /// </summary>
    public class NativeTests
    {
        /// <summary>
        /// The library is loaded by this file name, so these tests need it on the machine that runs
        /// them.
        /// </summary>
        private const string LibC = "libc.so.6";

        /// <summary>
        /// The delegate's name is the same as the export, so GetProcAddress(out byType) can find
        /// abs from the type name alone; Cdecl matches the C function.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int abs(int value);

        [Fact]
        public void PlatformAndProductTypeAreThoseOfTheMachine()
        {
            // The expected platform comes from the OS architecture; any architecture other than
            // x64 or x86 must map to Unknown.
            OSVer.PlatformType expected =
                RuntimeInformation.OSArchitecture == Architecture.X64 ? OSVer.PlatformType.AMD64 :
                RuntimeInformation.OSArchitecture == Architecture.X86 ? OSVer.PlatformType.X86 :
                OSVer.PlatformType.Unknown;

            Assert.Equal(expected, OSVer.GetPlatform());
            Assert.Equal(expected == OSVer.PlatformType.AMD64, OSVer.IsX64());
            Assert.True(NativeMethodsWrapper.IsOSWorkstation());
        }

        [Fact]
        public void ALibraryFunctionIsCalledByNameAndByDelegateTypeName()
        {
            Library lib = new Library();
            lib.Load(LibC);

            abs byName;
            lib.GetProcAddress("abs", out byName);
            Assert.Equal(7, byName(-7));

            abs byType;
            lib.GetProcAddress(out byType);
            Assert.Equal(3, byType(-3));

            lib.Dispose();
            // Dispose releases the handle and leaves the Library invalid.
            Assert.True(lib.IsInvalid);
        }

        [Fact]
        public void LibraryErrorsAreReported()
        {
            abs proc;
            // A failed Load and a lookup before Load raise different exceptions.
            Assert.Throws<Win32Exception>(() => new Library().Load("no-such-library.so"));
            Assert.Throws<InvalidOperationException>(() => new Library().GetProcAddress("abs", out proc));

            using (Library lib = new Library())
            {
                lib.Load(LibC);
                string notDelegate;
                // Asking for a type that is not a delegate is an ArgumentException; an unknown
                // export is a Win32Exception.
                Assert.Throws<ArgumentException>(() => lib.GetProcAddress("abs", out notDelegate));
                Assert.Throws<Win32Exception>(() => lib.GetProcAddress("no_such_export", out proc));
            }
        }
    }
}
