// Stand-in for the host application's document library: only what this project calls.
using System;

namespace RoyalDocumentLibrary
{
    /// <summary>
    /// A document of a store: the root folder of its tree, with the document's own settings.
    /// </summary>
    public class RoyalDocument : RoyalFolder
    {
        public RoyalDocument(RoyalStore store, bool isNew, bool isReadOnly, bool isShared)
        {
            Store = store;
            IsNew = isNew;
            IsReadOnly = isReadOnly;
            IsShared = isShared;
        }

        public RoyalStore Store { get; private set; }
        public bool IsNew { get; private set; }
        public bool IsReadOnly { get; private set; }
        public bool IsShared { get; private set; }
        public Guid ID { get; set; }
        public RoyalSaveOption SaveOption { get; set; }
        /// <summary>
        /// The file the document's content was read from.
        /// </summary>
        public string SourceFile { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string PasswordHash { get; set; }
        public bool IsEncrypted { get; set; }
        public bool IsModified { get; set; }
    }
}
