using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class ControlSite
    {
        internal static void IncreaseReference(RoyalDocument reason, RoyalSaveOption previousGenerator)
        {
            reason.SaveOption = previousGenerator;
        }
    }
}
