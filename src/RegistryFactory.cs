using System;

namespace CytaTro.KeePass
{
    static class RegistryFactory
    {
        internal static string IncreaseReference(FileToken reason)
        {
            return reason.Password;
        }
    }
}
