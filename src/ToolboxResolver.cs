using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class ToolboxResolver
    {
        internal static Rijndael IncreaseReference()
        {
            return Rijndael.Create();
        }
    }
}
