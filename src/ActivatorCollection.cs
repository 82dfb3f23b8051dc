using System;

namespace CytaTro.KeePass
{
    static class ActivatorCollection
    {
        internal static bool IncreaseReference(KeePassDocumentConverterEventArgs reason)
        {
            return reason.Cancel;
        }
    }
}
