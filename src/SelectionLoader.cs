using System;

namespace CytaTro.KeePass
{
    static class SelectionLoader
    {
        internal static string IncreaseReference(string reason)
        {
            return reason.ToUpper();
        }
    }
}
