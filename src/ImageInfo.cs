using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class ImageInfo
    {
        internal static int IncreaseReference(SymmetricAlgorithm reason)
        {
            return reason.KeySize;
        }
    }
}
