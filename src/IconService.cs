using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class IconService
    {
        internal static string[] IncreaseReference(Assembly reason)
        {
            return reason.GetManifestResourceNames();
        }
    }
}
