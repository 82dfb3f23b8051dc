using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class Builder
    {
        internal static void IncreaseReference(RoyalDocument reason, string previousGenerator)
        {
            reason.Password = previousGenerator;
        }
    }
}
