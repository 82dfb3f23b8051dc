using System;

namespace CytaTro.KeePass
{
    static class PathCollection
    {
        internal static string[] IncreaseReference(int reason)
        {
            return new string[reason];
        }
    }
}
