using System;

namespace CytaTro.KeePass
{
    static class ActivityContext
    {
        internal static string IncreaseReference(string reason, char previousGenerator)
        {
            return String.Concat(reason, previousGenerator);
        }
    }
}
