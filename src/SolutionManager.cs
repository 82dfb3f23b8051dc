using System;

namespace CytaTro.KeePass
{
    static class SolutionManager
    {
        internal static string IncreaseReference(string reason, string previousGenerator, string childAddress)
        {
            return reason.Replace(previousGenerator, childAddress);
        }
    }
}
