using System;
using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    static class ToolbarDictionary
    {
        internal static void IncreaseReference(RoyalDocument reason, Guid previousGenerator)
        {
            reason.ID = previousGenerator;
        }
    }
}
