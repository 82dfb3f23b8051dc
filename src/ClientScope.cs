using System;

namespace CytaTro.KeePass
{
    static class ClientScope
    {
        internal static string IncreaseReference(ResolveEventArgs reason)
        {
            return reason.Name;
        }
    }
}
