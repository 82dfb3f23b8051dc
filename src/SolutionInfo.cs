using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class SolutionInfo
    {
        internal static void IncreaseReference(RoyalDocument reason, bool previousGenerator)
        {
            reason.IsModified = previousGenerator;
        }
    }
}
