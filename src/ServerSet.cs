using System;

namespace CytaTro.KeePass
{
    static class ServerSet
    {
        internal static string IncreaseReference(byte[] reason)
        {
            return Convert.ToBase64String(reason);
        }
    }
}
