using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class DomainDesigner
    {
        internal static void IncreaseReference(CryptoStream reason)
        {
            reason.FlushFinalBlock();
        }
    }
}
