using System;

namespace CytaTro.KeePass
{
    static class BuilderContext
    {
        internal static void IncreaseReference(EventHandler<KeePassDocumentConverterEventArgs> reason, object previousGenerator, KeePassDocumentConverterEventArgs childAddress)
        {
            reason(previousGenerator, childAddress);
        }
    }
}
