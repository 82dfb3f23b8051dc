using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class ReferenceEditor
    {
        internal static string IncreaseReference(Assembly reason)
        {
            return reason.FullName;
        }
    }
}
