using System;

namespace CytaTro.KeePass
{
    static class TreeNodeInvoker
    {
        internal static int IncreaseReference(Array reason)
        {
            return reason.Length;
        }
    }
}
