using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class IconLayout
    {
        internal static Assembly IncreaseReference(Type reason)
        {
            return reason.Assembly;
        }
    }
}
