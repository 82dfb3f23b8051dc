/*
 * Event data pairing a string-to-string result dictionary with the exception raised while
 * producing it; both are fixed at construction.
 */
namespace CytaTro.KeePass
{
    using System;
    using System.Collections.Generic;

    sealed class BookmarkType : EventArgs
    {
        internal Dictionary<String, String> results;
        internal Exception exceptionOnProcess;

        #region Constructors

        internal BookmarkType(Dictionary<String, String> results, Exception exceptionOnProcess)
        {
            // The dictionary is kept by reference, so changes made through Results are seen by
            // whoever raised the event.
            this.results = results;
            this.exceptionOnProcess = exceptionOnProcess;
        }
        #endregion

        #region Properties
        public Dictionary<String, String> Results { get { return results; } }
        public Exception Exception { get { return exceptionOnProcess; } }
        #endregion
    }
}
