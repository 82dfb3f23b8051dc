using System;

namespace CytaTro.KeePass
{
    static class ServerInvoker
    {
        internal static bool IncreaseReference(string reason, string previousGenerator)
        {
            return String.Equals(reason, previousGenerator);
        }
    }
}
