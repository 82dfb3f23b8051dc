using System;

namespace CytaTro.KeePass
{
    static class FunctionList
    {
        internal static Exception IncreaseReference(string reason)
        {
            return new ArgumentException(reason);
        }
    }
}
