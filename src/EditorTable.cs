using System;
using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    /// <summary>
    /// Overloads that build a FileToken for a store and attach the update handler before the
    /// document is produced.
    /// </summary>
    static class EditorTable
    {
        #region VS2008 - Version sans DataSchema
        /// <summary>
        /// Permet une création systématique et rapide du document.
        /// </summary>
        /// <param name="contentType">Represents the Type of document to create.</param>
        /// <param name="dataStore">Represents the source of the document content.</param>
        /// <param name="majChoice">Represents the Method that will be called when the document source is updated.</param>
        /// <returns>Represents a document of contentType pointing to dataStore.</returns>
        internal static RoyalDocument StartClient(String contentType, RoyalStore dataStore, EventHandler<KeePassDocumentConverterEventArgs> majChoice)
        {
            try
            {
                // The assembly handed on is found through ControlStream, ControlInfo and
                // AspectService, not taken from the caller.
                return StartClient(typeof(EditorTable).Assembly, contentType, dataStore, majChoice);
            }
            catch (Exception ex)
            {
                AddinEditor.ListSymbol(ex, contentType, dataStore, majChoice);
                throw;
            }
        }

        /// <summary>
        /// Permet une création systématique et rapide du document.
        /// </summary>
        internal static RoyalDocument StartClient(String contentType, String dataSource, RoyalStore dataStore, 
                                                  EventHandler<KeePassDocumentConverterEventArgs> majChoice)
        {
            try
            {
                // contentType and dataSource go to the FileToken; dataStore is passed both to the
                // token and on to the final overload.
                return StartClient(new FileToken(contentType, dataSource, dataStore), dataStore, majChoice);
            }
            catch (Exception ex)
            {
                AddinEditor.Reduce(ex, contentType, dataSource, dataStore, majChoice);
                throw;
            }
        }

        /// <summary>
        /// Permet une création systématique et rapide du document.
        /// </summary>
        internal static RoyalDocument StartClient(System.Reflection.Assembly sender, String dataSource, RoyalStore dataStore, 
                                                  EventHandler<KeePassDocumentConverterEventArgs> majChoice)
        {
            try
            {
                // Same as the string overload, but the token is built from an assembly instead of
                // a content type.
                return StartClient(new FileToken(sender, dataSource, dataStore), dataStore, majChoice);
            }
            catch (Exception ex)
            {
                AddinEditor.Reduce(ex, sender, dataSource, dataStore, majChoice);
                throw;
            }
        } 
        #endregion

        /// <summary>
        /// previousGenerator is not used in building the document; it only reaches the error
        /// report.
        /// </summary>
        internal static RoyalDocument StartClient(FileToken dataTable, RoyalStore previousGenerator, EventHandler<KeePassDocumentConverterEventArgs> childAddress)
        {
            try
            {
                // The handler is attached before ConvertToDocument() runs, so updates raised while
                // the document is being built already reach it.
                dataTable.CredentialsRequired += childAddress;
                return dataTable.ConvertToDocument();
            }
            catch (Exception ex)
            {
                AddinEditor.ListSymbol(ex, dataTable, previousGenerator, childAddress);
                throw;
            }
        }
    }
}
