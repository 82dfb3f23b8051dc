using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class NetworkResolver
    {
        internal static ICryptoTransform IncreaseReference(SymmetricAlgorithm reason)
        {
            return reason.CreateEncryptor();
        }
    }
}
