using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class ConnectionAttribute
    {
        internal static RoyalDocument IncreaseReference(RoyalStore reason, bool previousGenerator, bool childAddress, bool container)
        {
            return new RoyalDocument(reason, previousGenerator, childAddress, container);
        }
    }
}
