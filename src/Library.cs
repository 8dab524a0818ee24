using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// A P/Invoke wrapper class for GetProcAddress.
    /// </summary>
    /// 
    /// <example>
    /// // Load a library
    /// Library lib = new Library();
    /// lib.Load("c:\\foo.dll");
    /// 
    /// // Snag a delegate that wraps the exported print_n_char
    /// delegate void print_n_char(char ch, int cnt);
    /// print_n_char pfnPrint;
    /// lib.GetProcAddress("print_n_char", out pfnPrint);
    /// 
    /// // Call the exported function
    /// pfnPrint('S', 10);
    /// </example>
    /// 
    internal class Library : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Library"/> class.
        /// </summary>
        public Library()
            : base(true)
        {
        }

        /// <summary>
        /// Load the library given the path.
        /// </summary>
        /// <param name="path">The library path.</param>
        public void Load(
            string path)
        {
            // On failure the handle stays unset, so ReleaseHandle is never called for a library
            // that did not load.
            IntPtr hLib = NativeMethods.LoadLibrary(path);
            Win32Err.ChkBool(hLib != System.IntPtr.Zero);
            this.handle = hLib;
        }

        /// <summary>
        /// Gets a delegate for the exported function with the given name.
        /// </summary>
        /// <typeparam name="T">The lib proc delegate type.</typeparam>
        /// <param name="name">The lib proc delegate name.</param>
        /// <param name="proc">The lib proc delegate object.</param>
        public void GetProcAddress<T>(
            string name,
            out T proc) where T : class
        {
            ArgErr.ChkStr(name, "name");
            // Rejects any T that is not a delegate type before the pointer lookup runs.
            ArgErr.ChkBool(typeof(T).IsSubclassOf(typeof(Delegate)), "proc");

            // Load must have succeeded first.
            ObjErr.ChkBool(this.handle != System.IntPtr.Zero);

            IntPtr ptr = NativeMethods.GetProcAddress(this.handle, name);
            Win32Err.ChkBool(ptr != System.IntPtr.Zero);

            // T must be a delegate whose signature matches the export, since the marshaller cannot
            // check it.
            proc = Marshal.GetDelegateForFunctionPointer(ptr, typeof(T)) as T;
        }

        /// <summary>
        /// Gets a delegate for the exported function named like the delegate type.
        /// </summary>
        /// <typeparam name="T">The lib proc delegat type.</typeparam>
        /// <param name="proc">The lib proc delegate object.</param>
        public void GetProcAddress<T>(
            out T proc) where T : class
        {
            // The delegate type's own name is used as the export name, so the type must be named
            // exactly like the export.
            GetProcAddress(typeof(T).Name, out proc);
        }

        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns>
        /// true if the handle is released successfully; otherwise false.
        /// </returns>
        protected override bool ReleaseHandle()
        {
            // Returning false tells the runtime that the release failed.
            bool freed = false;

            // Never throws exception here.
            if (NativeMethods.FreeLibrary(this.handle))
            {
                this.handle = IntPtr.Zero;
                freed = true;
            }

            // the return value will influence the finalization process
            return freed;
        }
    }
}
