using System;

namespace App
{
    /// <summary>
    /// The program hides its own strings, setting names and resource names among them, behind ids
    /// into its string table. That table is not part of this source, so no id can be read here.
    /// </summary>
    internal static class StringResources
    {
        internal static string GetString(int id)
        {
            throw new NotSupportedException("The program's string table is not part of this source.");
        }
    }
}
