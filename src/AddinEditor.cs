using System;
using System.Diagnostics;
using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    /// <summary>
    /// The exception hook that every method calls before it rethrows, and the export work whose
    /// state the export window shows.
    /// </summary>
    static class AddinEditor
    {
        #region Variables
        /// <summary>
        /// Number of entries in the last converted document.
        /// </summary>
        internal static int entryCount;
        /// <summary>
        /// Text of the export window's file name box.
        /// </summary>
        internal static string fileNameText;
        /// <summary>
        /// Name of the last converted document.
        /// </summary>
        internal static string documentName;
        private static RoyalDocument document;
        #endregion

        #region Exception hook
        /// <summary>
        /// Writes the exception and the caller's values to Trace. It never throws, so the caller's
        /// own rethrow always follows.
        /// </summary>
        internal static void ReportException(Exception exception, params object[] values)
        {
            try
            {
                Trace.WriteLine(exception);
                Trace.WriteLine(string.Join(" | ", values));
            }
            catch
            {
            }
        }
        #endregion

        #region Export
        /// <summary>
        /// Converts the database and keeps the document for a later save.
        /// </summary>
        internal static void ConvertDatabase(FileToken converter)
        {
            try
            {
                document = converter.ConvertToDocument();
                entryCount = CountEntries(document);
                documentName = document.Name;
            }
            catch (Exception ex)
            {
                ReportException(ex, converter);
                throw;
            }
        }

        /// <summary>
        /// Saves the last converted document to fileName through the converter's store.
        /// </summary>
        internal static void SaveDocument(FileToken converter, string fileName)
        {
            try
            {
                converter.RoyalStore.Save(document, fileName);
            }
            catch (Exception ex)
            {
                ReportException(ex, converter, fileName);
                throw;
            }
        }

        private static int CountEntries(RoyalFolder folder)
        {
            int count = folder.Credentials.Count;
            foreach (RoyalFolder child in folder.Folders)
            {
                count += CountEntries(child);
            }
            return count;
        }
        #endregion
    }
}
