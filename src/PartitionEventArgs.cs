using System;
using System.Text.RegularExpressions;

namespace CytaTro.KeePass
{
    static class PartitionEventArgs
    {
        internal static bool IncreaseReference(string reason, string previousGenerator)
        {
            return Regex.IsMatch(reason, previousGenerator);
        }
    }
}
