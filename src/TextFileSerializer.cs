using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class TextFileSerializer
    {
        internal static void IncreaseReference(RoyalDocument reason, string previousGenerator)
        {
            reason.Description = previousGenerator;
        }
    }
}
