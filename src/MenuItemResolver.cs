using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class MenuItemResolver
    {
        internal static byte[] IncreaseReference(DeriveBytes reason, int previousGenerator)
        {
            return reason.GetBytes(previousGenerator);
        }
    }
}
