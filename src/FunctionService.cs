using System;

namespace CytaTro.KeePass
{
    static class FunctionService
    {
        internal static Type IncreaseReference(Exception reason)
        {
            return reason.GetType();
        }
    }
}
