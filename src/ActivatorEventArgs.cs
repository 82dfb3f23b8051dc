using System;

namespace CytaTro.KeePass
{
    static class ActivatorEventArgs
    {
        internal static bool IncreaseReference(KeePassDocumentConverterEventArgs reason)
        {
            return reason.UseWindowsAccount;
        }
    }
}
