using System;

namespace CytaTro.KeePass
{
    static class PageInfo
    {
        internal static string IncreaseReference(string reason, string previousGenerator)
        {
            return String.Concat(reason, previousGenerator);
        }
    }
}
