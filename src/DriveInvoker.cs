using System;
using System.IO;

namespace CytaTro.KeePass
{
    static class DriveInvoker
    {
        internal static byte[] IncreaseReference(string reason)
        {
            return File.ReadAllBytes(reason);
        }
    }
}
