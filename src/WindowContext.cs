using System;
using System.Collections.Generic;

namespace CytaTro.KeePass
{
    static class WindowContext
    {
        internal static int IncreaseReference(List<string> reason)
        {
            return reason.Count;
        }
    }
}
