using System;

namespace CytaTro.KeePass
{
    static class BuilderAttribute
    {
        internal static bool IncreaseReference(string reason, ref int previousGenerator)
        {
            return int.TryParse(reason, out previousGenerator);
        }
    }
}
