using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class StoreSettings
    {
        internal static HashAlgorithm IncreaseReference()
        {
            return SHA256.Create();
        }
    }
}
