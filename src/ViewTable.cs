using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class ViewTable
    {
        internal static void IncreaseReference(RoyalStore reason, RoyalDocument previousGenerator)
        {
            reason.Documents.Add(previousGenerator);
        }
    }
}
