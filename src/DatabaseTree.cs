using System;
using System.IO;

namespace CytaTro.KeePass
{
    static class DatabaseTree
    {
        internal static void IncreaseReference(Stream reason, byte[] previousGenerator, int childAddress, int container)
        {
            reason.Write(previousGenerator, childAddress, container);
        }
    }
}
