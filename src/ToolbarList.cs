using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    static class ToolbarList
    {
        internal static void IncreaseReference(object reason, string previousGenerator, object[] childAddress)
        {
            reason.GetType().InvokeMember(previousGenerator, BindingFlags.InvokeMethod, null, reason, childAddress);
        }
    }
}
