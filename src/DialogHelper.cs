using System.Reflection;

namespace CytaTro.KeePass
{
    static class DialogHelper
    {
        internal static readonly Assembly reason;
    }
}
