using System;

namespace CytaTro.KeePass
{
    static class SymbolList
    {
        internal static KeePassDocumentConverterEventArgs IncreaseReference(string reason)
        {
            return new KeePassDocumentConverterEventArgs(reason);
        }
    }
}
