/*
 * Adds a Contains overload taking a StringComparison, true when IndexOf finds toCheck anywhere.
 */
using System;

namespace SyreRio.Extensions.Extensions
{
    public static class StringExtension
    {
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            return source.IndexOf(toCheck, comp) >= 0;
        }
    }
}
