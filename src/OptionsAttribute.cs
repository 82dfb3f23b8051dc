using System;
using System.IO;

namespace CytaTro.KeePass
{
    static class OptionsAttribute
    {
        internal static MemoryStream IncreaseReference()
        {
            return new MemoryStream();
        }
    }
}
