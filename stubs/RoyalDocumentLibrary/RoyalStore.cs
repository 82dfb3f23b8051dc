// Stand-in for the host application's document library: only what this project calls.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RoyalDocumentLibrary
{
    /// <summary>
    /// The host's store: the documents it has open, and their saving to a file as XML.
    /// </summary>
    public class RoyalStore
    {
        public RoyalStore()
        {
            Documents = new List<RoyalDocument>();
        }

        public List<RoyalDocument> Documents { get; private set; }
        public RoyalFolder SelectedFolder { get; private set; }

        public void Select(RoyalFolder folder)
        {
            SelectedFolder = folder;
        }

        public void Save(RoyalDocument document, string fileName)
        {
            XElement root = Write(document, new XElement("RoyalDocument", new XAttribute("ID", document.ID)));
            root.Add(new XElement("SourceFile", document.SourceFile), new XElement("PasswordHash", document.PasswordHash));
            new XDocument(root).Save(fileName);
        }

        private static XElement Write(RoyalFolder folder, XElement element)
        {
            element.Add(new XAttribute("Name", folder.Name ?? string.Empty), new XElement("Description", folder.Description));
            foreach (RoyalFolder child in folder.Folders)
            {
                element.Add(Write(child, new XElement("RoyalFolder")));
            }
            foreach (RoyalCredential credential in folder.Credentials)
            {
                element.Add(new XElement("RoyalCredential",
                    new XAttribute("Name", credential.Name ?? string.Empty),
                    new XElement("UserName", credential.UserName),
                    new XElement("Password", credential.Password),
                    new XElement("URL", credential.URL),
                    new XElement("Description", credential.Description),
                    credential.CustomFields.Select(field => new XElement("CustomField", new XAttribute("Name", field.Key), field.Value))));
            }
            return element;
        }
    }
}
