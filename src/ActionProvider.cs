using System;
using System.IO;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class ActionProvider
    {
        internal static CryptoStream IncreaseReference(Stream reason, ICryptoTransform previousGenerator, CryptoStreamMode childAddress)
        {
            return new CryptoStream(reason, previousGenerator, childAddress);
        }
    }
}
