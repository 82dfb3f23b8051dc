using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class ContextOptions
    {
        internal static void IncreaseReference(RoyalDocument reason, string previousGenerator)
        {
            reason.PasswordHash = previousGenerator;
        }
    }
}
