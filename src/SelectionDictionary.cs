using System;
using System.Text;

namespace CytaTro.KeePass
{
    static class SelectionDictionary
    {
        internal static byte[] IncreaseReference(Encoding reason, string previousGenerator)
        {
            return reason.GetBytes(previousGenerator);
        }
    }
}
