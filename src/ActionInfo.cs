using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class ActionInfo
    {
        internal static void IncreaseReference(SymmetricAlgorithm reason, byte[] previousGenerator)
        {
            reason.IV = previousGenerator;
        }
    }
}
