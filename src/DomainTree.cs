using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class DomainTree
    {
        internal static object IncreaseReference(Assembly reason, string previousGenerator, object[] childAddress)
        {
            return Activator.CreateInstance(reason.GetType(previousGenerator, true), childAddress);
        }
    }
}
