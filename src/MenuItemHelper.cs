using System;

namespace CytaTro.KeePass
{
    static class MenuItemHelper
    {
        internal static bool IncreaseReference(Type reason, Type previousGenerator)
        {
            return reason == previousGenerator;
        }
    }
}
