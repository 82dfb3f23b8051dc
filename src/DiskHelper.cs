using System;

namespace CytaTro.KeePass
{
    static class DiskHelper
    {
        internal static byte[] IncreaseReference(int reason)
        {
            return new byte[reason];
        }
    }
}
