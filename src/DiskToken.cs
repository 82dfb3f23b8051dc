using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class DiskToken
    {
        internal static RoyalDocument IncreaseReference(RoyalDocument reason)
        {
            return reason;
        }
    }
}
