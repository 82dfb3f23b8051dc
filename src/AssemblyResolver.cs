using System;

namespace CytaTro.KeePass
{
    static class AssemblyResolver
    {
        internal static object[] IncreaseReference(int reason)
        {
            return new object[reason];
        }
    }
}
