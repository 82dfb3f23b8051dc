using System;

namespace CytaTro.KeePass
{
    static class QueueHelper
    {
        internal static AppDomain IncreaseReference()
        {
            return AppDomain.CurrentDomain;
        }
    }
}
