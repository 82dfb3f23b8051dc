using System;
using System.IO;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class BitmapLoader
    {
        internal static Stream IncreaseReference(Assembly reason, string previousGenerator)
        {
            return reason.GetManifestResourceStream(previousGenerator);
        }
    }
}
