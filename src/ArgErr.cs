using System;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// Helpers that wrap argument checking as well as throwing exception in need.
    /// </summary>
    internal static class ArgErr
    {
        // ------------------------------------------------------------------
        // Methods.
        // ------------------------------------------------------------------

        /// <summary>
        /// Checks wheather the str is valid.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <param name="name">The argument name.</param>
        /// <returns>Throws ArgumentNullException when the str is invalid.</returns>
        public static void ChkStr(string str, string name)
        {
            // An empty string is rejected too, yet it is still reported as ArgumentNullException.
            if (string.IsNullOrEmpty(str))
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// Checks wheather the ptr is not null.
        /// </summary>
        /// <param name="ptr">The object to check.</param>
        /// <param name="name">The argument name.</param>
        /// <returns>Throws ArgumentNullException when the ptr is null.</returns>
        public static void ChkPtr(object ptr, string name)
        {
            // Only null is rejected here; empty strings pass.
            if (ptr == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// Checks wheather the bool expr is true.
        /// </summary>
        /// <param name="expr">The bool expression.</param>
        /// <param name="name">The argument name.</param>
        /// <returns>Throws ArgumentException when the bool expr is false.</returns>
        public static void ChkBool(bool expr, string name)
        {
            if (!expr)
            {
                throw new ArgumentException("Invalid argument.", name);
            }
        }
    }
}
