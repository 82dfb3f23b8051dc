using System;
using System.Collections.Generic;

namespace CytaTro.KeePass
{
    static class SelectionEditor
    {
        internal static string IncreaseReference(List<string> reason, int previousGenerator)
        {
            return reason[previousGenerator];
        }
    }
}
