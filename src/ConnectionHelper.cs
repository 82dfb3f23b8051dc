using System;

namespace CytaTro.KeePass
{
    static class ConnectionHelper
    {
        internal static string IncreaseReference(string reason, int previousGenerator, int childAddress)
        {
            return reason.Substring(previousGenerator, childAddress);
        }
    }
}
