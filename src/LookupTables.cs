/*
 * Holds nine assembly-wide string-to-integer tables as static fields of one class, so every caller
 * shares the same instances; each starts null, so reads need a null check until assigned.
 */
using System.Collections.Generic;

class LookupTables
{
    internal static Dictionary<string, int> FirstLookup = null;
    internal static Dictionary<string, int> SecondLookup = null;
    internal static Dictionary<string, int> ThirdLookup = null;
    internal static Dictionary<string, int> FourthLookup = null;
    internal static Dictionary<string, int> FifthLookup = null;
    internal static Dictionary<string, int> SixthLookup = null;
    internal static Dictionary<string, int> SeventhLookup = null;
    internal static Dictionary<string, int> EighthLookup = null;
    internal static Dictionary<string, int> NinthLookup = null;
}
