using System;

namespace CytaTro.KeePass
{
    static class FunctionManager
    {
        internal static bool IncreaseReference(string reason, string previousGenerator)
        {
            return reason.StartsWith(previousGenerator);
        }
    }
}
