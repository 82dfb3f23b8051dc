using System;

namespace CytaTro.KeePass
{
    static class ControlTable
    {
        internal static long IncreaseReference(Array reason)
        {
            return reason.LongLength;
        }
    }
}
