using System;
using System.IO;

namespace CytaTro.KeePass
{
    static class TextFileManager
    {
        internal static void IncreaseReference(MemoryStream reason)
        {
            reason.Dispose();
        }
    }
}
