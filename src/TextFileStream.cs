using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class TextFileStream
    {
        internal static void IncreaseReference(RoyalDocument reason, bool previousGenerator)
        {
            reason.IsEncrypted = previousGenerator;
        }
    }
}
