/*
 * Holds two static string-to-int lookup tables, null until assigned.
 */
using System.Collections.Generic;

internal class EncodingTables
{
    internal static Dictionary<string, int> primaryTable;
    internal static Dictionary<string, int> secondaryTable;
}
