using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class PathTable
    {
        internal static Assembly IncreaseReference()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}
