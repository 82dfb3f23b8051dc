using System;

namespace CytaTro.KeePass
{
    static class BuilderSet
    {
        internal static string IncreaseReference(FileToken reason)
        {
            return reason.FilePath;
        }
    }
}
