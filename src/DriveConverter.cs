using System;

namespace CytaTro.KeePass
{
    static class DriveConverter
    {
        internal static string IncreaseReference(string reason)
        {
            return reason.ToLower();
        }
    }
}
