using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class AspectService
    {
        internal static Assembly IncreaseReference(Type reason)
        {
            return reason.Assembly;
        }
    }
}
