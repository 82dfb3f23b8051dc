// Stand-in for the host application's document library: only what this project calls.
using System.Collections.Generic;

namespace RoyalDocumentLibrary
{
    /// <summary>
    /// A credential object: one login with its own custom fields.
    /// </summary>
    public class RoyalCredential
    {
        public RoyalCredential()
        {
            CustomFields = new Dictionary<string, string>();
        }

        public string Name { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string URL { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The credential's icon as base64 image bytes.
        /// </summary>
        public string Icon { get; set; }
        public Dictionary<string, string> CustomFields { get; private set; }
    }
}
