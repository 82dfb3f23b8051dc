using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class Method
    {
        internal static void IncreaseReference(RoyalStore reason, RoyalFolder previousGenerator)
        {
            reason.Select(previousGenerator);
        }
    }
}
