using System;
using System.IO;

namespace CytaTro.KeePass
{
    static class ProcessEventArgs
    {
        internal static void IncreaseReference(Stream reason, Stream previousGenerator)
        {
            reason.CopyTo(previousGenerator);
        }
    }
}
