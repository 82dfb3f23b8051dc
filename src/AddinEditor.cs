using System;
using System.Diagnostics;
using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    /// <summary>
    /// The exception hooks that every method calls before it rethrows, and the export work whose
    /// state the export window shows.
    /// </summary>
    static class AddinEditor
    {
        #region Variables
        /// <summary>
        /// Number of entries in the last converted document.
        /// </summary>
        internal static int a_;
        /// <summary>
        /// Text of the export window's file name box.
        /// </summary>
        internal static string b_;
        /// <summary>
        /// Name of the last converted document.
        /// </summary>
        internal static string c_;
        private static RoyalDocument document;
        #endregion

        #region Exception hooks
        internal static void IncreaseReference(Exception reason, object previousGenerator)
        {
            Write(reason, previousGenerator);
        }

        internal static void QuoteAspect(Exception reason, object previousGenerator, object childAddress)
        {
            Write(reason, previousGenerator, childAddress);
        }

        internal static void ListSymbol(Exception reason, object previousGenerator, object childAddress, object container)
        {
            Write(reason, previousGenerator, childAddress, container);
        }

        internal static void Reduce(Exception reason, object previousGenerator, object childAddress, object container, object parentFilter)
        {
            Write(reason, previousGenerator, childAddress, container, parentFilter);
        }

        internal static void FormatDirectory(Exception reason, object previousGenerator, object childAddress, object container, object parentFilter, object outputHandle)
        {
            Write(reason, previousGenerator, childAddress, container, parentFilter, outputHandle);
        }

        internal static void InsertPage(Exception reason, object previousGenerator, object childAddress, object container, object parentFilter, object outputHandle, object nameID)
        {
            Write(reason, previousGenerator, childAddress, container, parentFilter, outputHandle, nameID);
        }

        internal static void ExitToolbox(Exception reason, params object[] previousGenerator)
        {
            Write(reason, previousGenerator);
        }

        /// <summary>
        /// Writes the exception and the caller's values to Trace. It never throws, so the caller's
        /// own rethrow always follows.
        /// </summary>
        private static void Write(Exception reason, params object[] previousGenerator)
        {
            try
            {
                Trace.WriteLine(reason);
                Trace.WriteLine(string.Join(" | ", previousGenerator));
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
        internal static void IncreaseReference(FileToken reason)
        {
            try
            {
                document = reason.ConvertToDocument();
                a_ = CountEntries(document);
                c_ = document.Name;
            }
            catch (Exception ex)
            {
                IncreaseReference(ex, reason);
                throw;
            }
        }

        /// <summary>
        /// Saves the last converted document to fileName through the token's store.
        /// </summary>
        internal static void IncreaseReference(FileToken reason, string previousGenerator)
        {
            try
            {
                reason.RoyalStore.Save(document, previousGenerator);
            }
            catch (Exception ex)
            {
                QuoteAspect(ex, reason, previousGenerator);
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
