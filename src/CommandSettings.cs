using System;
using System.IO;

namespace CytaTro.KeePass
{
    static class CommandSettings
    {
        internal static byte[] IncreaseReference(MemoryStream reason)
        {
            return reason.ToArray();
        }
    }
}
