using System;

namespace CytaTro.KeePass
{
    static class ReferenceSerializer
    {
        internal static void IncreaseReference(AppDomain reason, ResolveEventHandler previousGenerator)
        {
            reason.AssemblyResolve += previousGenerator;
        }
    }
}
