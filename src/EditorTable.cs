using System;
using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    /// <summary>
    /// Overloads that build a FileToken for a store and attach the credentials handler before the
    /// document is produced.
    /// </summary>
    static class EditorTable
    {
        #region VS2008 - Version sans DataSchema
        /// <summary>
        /// Permet une création systématique et rapide du document.
        /// </summary>
        /// <param name="dataSource">Represents the database file the document content is read from.</param>
        /// <param name="dataStore">Represents the store the document is added to.</param>
        /// <param name="credentialsRequired">Represents the Method that will be called when the database key is rejected.</param>
        /// <returns>Represents a document of dataStore built from dataSource.</returns>
        internal static RoyalDocument StartClient(String dataSource, RoyalStore dataStore, EventHandler<KeePassDocumentConverterEventArgs> credentialsRequired)
        {
            try
            {
                // The assembly handed on is this library's own, not taken from the caller.
                return StartClient(typeof(EditorTable).Assembly, dataSource, dataStore, credentialsRequired);
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, dataSource, dataStore, credentialsRequired);
                throw;
            }
        }

        /// <summary>
        /// Permet une création systématique et rapide du document.
        /// </summary>
        internal static RoyalDocument StartClient(String keePassFilePath, String dataSource, RoyalStore dataStore, 
                                                  EventHandler<KeePassDocumentConverterEventArgs> credentialsRequired)
        {
            try
            {
                // keePassFilePath and dataSource go to the FileToken; dataStore is passed both to the
                // token and on to the final overload.
                return StartClient(new FileToken(keePassFilePath, dataSource, dataStore), dataStore, credentialsRequired);
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, keePassFilePath, dataSource, dataStore, credentialsRequired);
                throw;
            }
        }

        /// <summary>
        /// Permet une création systématique et rapide du document.
        /// </summary>
        internal static RoyalDocument StartClient(System.Reflection.Assembly keePassAssembly, String dataSource, RoyalStore dataStore, 
                                                  EventHandler<KeePassDocumentConverterEventArgs> credentialsRequired)
        {
            try
            {
                // Same as the string overload, but the token is built from an assembly instead of
                // a file path.
                return StartClient(new FileToken(keePassAssembly, dataSource, dataStore), dataStore, credentialsRequired);
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, keePassAssembly, dataSource, dataStore, credentialsRequired);
                throw;
            }
        } 
        #endregion

        /// <summary>
        /// dataStore is not used in building the document; it only reaches the error
        /// report.
        /// </summary>
        internal static RoyalDocument StartClient(FileToken converter, RoyalStore dataStore, EventHandler<KeePassDocumentConverterEventArgs> credentialsRequired)
        {
            try
            {
                // The handler is attached before ConvertToDocument() runs, so updates raised while
                // the document is being built already reach it.
                converter.CredentialsRequired += credentialsRequired;
                return converter.ConvertToDocument();
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, converter, dataStore, credentialsRequired);
                throw;
            }
        }
    }
}
