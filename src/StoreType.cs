using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class StoreType
    {
        internal static byte[] IncreaseReference(HashAlgorithm reason, byte[] previousGenerator)
        {
            return reason.ComputeHash(previousGenerator);
        }
    }
}
