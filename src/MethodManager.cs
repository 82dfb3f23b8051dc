using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class MethodManager
    {
        internal static void IncreaseReference(RoyalDocument reason, string previousGenerator)
        {
            reason.SourceFile = previousGenerator;
        }
    }
}
