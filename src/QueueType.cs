using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class QueueType
    {
        internal static Assembly IncreaseReference(byte[] reason)
        {
            return Assembly.Load(reason);
        }
    }
}
