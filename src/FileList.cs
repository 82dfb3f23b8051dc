using System;

namespace CytaTro.KeePass
{
    static class FileList
    {
        internal static bool IncreaseReference(string reason, string previousGenerator)
        {
            return reason != previousGenerator;
        }
    }
}
