using System;
using System.Text;

namespace CytaTro.KeePass
{
    static class ClientEditor
    {
        internal static Encoding IncreaseReference()
        {
            return Encoding.Unicode;
        }
    }
}
