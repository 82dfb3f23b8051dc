using System;

namespace CytaTro.KeePass
{
    static class GroupConverter
    {
        internal static string IncreaseReference(KeePassDocumentConverterEventArgs reason)
        {
            return reason.Password;
        }
    }
}
