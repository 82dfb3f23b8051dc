using System;
using System.Security.Cryptography;

namespace CytaTro.KeePass
{
    static class PcitureFactory
    {
        internal static byte[] IncreaseReference(Rfc2898DeriveBytes reason)
        {
            return reason.Salt;
        }
    }
}
