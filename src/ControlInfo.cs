using System;

namespace CytaTro.KeePass
{
    static class ControlInfo
    {
        internal static Type IncreaseReference(RuntimeTypeHandle reason)
        {
            return Type.GetTypeFromHandle(reason);
        }
    }
}
