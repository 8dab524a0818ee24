using System;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// Helpers that wrap data/state checking as well as throwing exception in need.
    /// </summary>
    internal static class ObjErr
    {
        // ------------------------------------------------------------------
        // Methods.
        // ------------------------------------------------------------------

        /// <summary>
        /// Checks wheather the bool expr is true.
        /// </summary>
        /// <param name="expr">The bool expression.</param>
        /// <returns>Throws InvalidOperationException when the expr is false.</returns>
        public static void ChkBool(
            bool expr)
        {
            // Throws with no message; use it for object state, and ArgErr for bad arguments.
            if (!expr)
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Checks wheather the str is valid.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>Throws InvalidOperationException when the str is invalid.</returns>
        public static void ChkStr(
            string str)
        {
            // Rejects both null and empty.
            if (string.IsNullOrEmpty(str))
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Checks wheather the ptr is not null.
        /// </summary>
        /// <param name="ptr">The object to check.</param>
        /// <returns>Throws InvalidOperationException when the ptr is null.</returns>
        public static void ChkPtr(
            object ptr)
        {
            // Only null is rejected.
            if (ptr == null)
            {
                throw new InvalidOperationException();
            }
        }
    }
}
