using System;
using System.Text;

namespace CytaTro.KeePass
{
    static class AddinSettings
    {
        internal static Encoding IncreaseReference()
        {
            return Encoding.UTF8;
        }
    }
}
