using System;

namespace CytaTro.KeePass
{
    static class ActivityService
    {
        internal static string IncreaseReference(byte[] reason)
        {
            return BitConverter.ToString(reason);
        }
    }
}
