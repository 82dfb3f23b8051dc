using System;

namespace CytaTro.KeePass
{
    static class DatabaseEventArgs
    {
        internal static int IncreaseReference(string reason)
        {
            return reason.Length;
        }
    }
}
