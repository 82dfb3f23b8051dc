using System;

namespace CytaTro.KeePass
{
    static class VectorSet
    {
        internal static Exception IncreaseReference(Exception reason)
        {
            return reason.InnerException;
        }
    }
}
