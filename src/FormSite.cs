using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class FormSite
    {
        internal static Assembly IncreaseReference(AppDomain reason, byte[] previousGenerator)
        {
            return reason.Load(previousGenerator);
        }
    }
}
