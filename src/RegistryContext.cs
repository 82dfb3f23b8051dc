using System;

namespace CytaTro.KeePass
{
    static class RegistryContext
    {
        internal static int IncreaseReference(string reason, char previousGenerator)
        {
            return reason.IndexOf(previousGenerator);
        }
    }
}
