using System;
using System.Text;

namespace CytaTro.KeePass
{
    static class PaneStack
    {
        internal static string IncreaseReference(Encoding reason, byte[] previousGenerator)
        {
            return reason.GetString(previousGenerator);
        }
    }
}
