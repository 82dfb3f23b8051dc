using System;

namespace CytaTro.KeePass
{
    static class AssistantService
    {
        internal static string IncreaseReference(FileToken reason)
        {
            return reason.KeePassFilePath;
        }
    }
}
