using System;

namespace CytaTro.KeePass
{
    static class ContextSerializer
    {
        internal static bool IncreaseReference(String reason)
        {
            return String.IsNullOrEmpty(reason);
        }
    }
}
