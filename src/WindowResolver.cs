using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class WindowResolver
    {
        internal static int IncreaseReference(SymmetricAlgorithm reason)
        {
            return reason.BlockSize;
        }
    }
}
