using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class ViewLayout
    {
        internal static Type IncreaseReference(Assembly reason, string previousGenerator)
        {
            return reason.GetType(previousGenerator, true);
        }
    }
}
