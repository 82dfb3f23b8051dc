using System;

namespace CytaTro.KeePass
{
    static class ActionDictionary
    {
        internal static byte[] IncreaseReference(string reason)
        {
            return Convert.FromBase64String(reason);
        }
    }
}
