using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class LineSettings
    {
        internal static void IncreaseReference(SymmetricAlgorithm reason, byte[] previousGenerator)
        {
            reason.Key = previousGenerator;
        }
    }
}
