using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class ResourceResolver
    {
        internal static RoyalStore IncreaseReference(RoyalDocument reason)
        {
            return reason.Store;
        }
    }
}
