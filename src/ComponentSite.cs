using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class ComponentSite
    {
        internal static string IncreaseReference(RoyalDocument reason)
        {
            return reason.Password;
        }
    }
}
