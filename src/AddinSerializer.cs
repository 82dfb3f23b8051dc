using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class AddinSerializer
    {
        internal static RoyalStore IncreaseReference(FileToken reason)
        {
            return reason.RoyalStore;
        }
    }
}
