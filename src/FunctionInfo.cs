using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class FunctionInfo
    {
        internal static Assembly IncreaseReference(string reason)
        {
            return Assembly.Load(reason);
        }
    }
}
