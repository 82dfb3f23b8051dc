using System;

namespace CytaTro.KeePass
{
    static class GroupType
    {
        internal static void IncreaseReference(AppDomain reason, ResolveEventHandler previousGenerator)
        {
            reason.ResourceResolve += previousGenerator;
        }
    }
}
