using System;

namespace CytaTro.KeePass
{
    static class ReferenceQueue
    {
        internal static string IncreaseReference(FileToken reason)
        {
            return reason.KeyFilePath;
        }
    }
}
