// Stand-in for the host application's document library: only what this project calls.
using System.Collections.Generic;

namespace RoyalDocumentLibrary
{
    /// <summary>
    /// A folder of the document tree, holding folders and credentials.
    /// </summary>
    public class RoyalFolder
    {
        public RoyalFolder()
        {
            Folders = new List<RoyalFolder>();
            Credentials = new List<RoyalCredential>();
        }

        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The folder's icon as base64 image bytes.
        /// </summary>
        public string Icon { get; set; }
        /// <summary>
        /// Set while the host is updating the folder.
        /// </summary>
        public bool IsUpdating { get; set; }
        public List<RoyalFolder> Folders { get; private set; }
        public List<RoyalCredential> Credentials { get; private set; }
    }
}
