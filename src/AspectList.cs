using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class AspectList
    {
        internal static ICryptoTransform IncreaseReference(SymmetricAlgorithm reason)
        {
            return reason.CreateDecryptor();
        }
    }
}
