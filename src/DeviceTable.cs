using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class DeviceTable
    {
        internal static void IncreaseReference(RoyalFolder reason, bool previousGenerator)
        {
            reason.IsUpdating = previousGenerator;
        }
    }
}
