using System;

namespace CytaTro.KeePass
{
    static class PcitureCollection
    {
        internal static string IncreaseReference(KeePassDocumentConverterEventArgs reason)
        {
            return reason.KeyFilePath;
        }
    }
}
