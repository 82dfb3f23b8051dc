using System;

namespace CytaTro.KeePass
{
    static class ToolbarQueue
    {
        internal static bool IncreaseReference(FileToken reason)
        {
            return reason.UseWindowsAccount;
        }
    }
}
