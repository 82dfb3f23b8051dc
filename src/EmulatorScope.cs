using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class EmulatorScope
    {
        internal static void IncreaseReference(RoyalDocument reason, string previousGenerator)
        {
            reason.Name = previousGenerator;
        }
    }
}
