using System;

namespace CytaTro.KeePass
{
    static class DiskConverter
    {
        internal static RuntimeTypeHandle IncreaseReference()
        {
            return typeof(FileToken).TypeHandle;
        }
    }
}
