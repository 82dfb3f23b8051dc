using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class CommandResolver
    {
        internal static void IncreaseReference(RoyalDocument reason, string previousGenerator)
        {
            reason.ConfirmPassword = previousGenerator;
        }
    }
}
