using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class ControlInvoker
    {
        internal static Rfc2898DeriveBytes IncreaseReference(string reason, int previousGenerator)
        {
            return new Rfc2898DeriveBytes(reason, previousGenerator);
        }
    }
}
