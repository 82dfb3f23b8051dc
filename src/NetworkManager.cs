using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class NetworkManager
    {
        internal static Rfc2898DeriveBytes IncreaseReference(string reason, byte[] previousGenerator)
        {
            return new Rfc2898DeriveBytes(reason, previousGenerator);
        }
    }
}
