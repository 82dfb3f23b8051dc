using System;

namespace CytaTro.KeePass
{
    static class ControlStream
    {
        internal static RuntimeTypeHandle IncreaseReference()
        {
            return typeof(EditorTable).TypeHandle;
        }
    }
}
