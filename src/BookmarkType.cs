namespace CytaTro.KeePass
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event data holding a dictionary of string results and any exception from producing them.
    /// </summary>
    sealed class BookmarkType : EventArgs
    {
        internal Dictionary<String, String> internetForecastResults;
        internal Exception exceptionOnProcess;

        #region Constructors

        internal BookmarkType(Dictionary<String, String> internetForecastResults, Exception exceptionOnProcess)
        {
            this.internetForecastResults = internetForecastResults;
            this.exceptionOnProcess = exceptionOnProcess;
        }
        #endregion

        #region Properties
        /// <summary>
        /// This returns the caller's dictionary itself, so changes made through it are seen by
        /// anyone else holding it.
        /// </summary>
        public Dictionary<String, String> Results { get { return internetForecastResults; } }
        public Exception Exception { get { return exceptionOnProcess; } }
        #endregion
    }
}
