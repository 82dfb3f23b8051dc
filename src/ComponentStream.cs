using System;

namespace CytaTro.KeePass
{
    static class ComponentStream
    {
        internal static Guid IncreaseReference(string reason)
        {
            return new Guid(reason);
        }
    }
}
