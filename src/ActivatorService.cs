/*
 * Event data for a synchronisation step: it carries per-instance flags and the exception that was
 * raised. It also exposes two flags kept in static fields, which start from values in the
 * SolutionSet table and are shared by every instance.
 */
using System;

namespace CytaTro.KeePass
{
    sealed class ActivatorService : EventArgs
    {
        #region Variables
        internal bool isAllowedToSyncRecentFirst;
        internal bool ignoreErrorOnSync;
        internal bool exceptionHandled;
        internal Exception exceptionOnSynch;
        internal static bool lockInitialization;
        internal static bool lockSynch;
        public String WarningText;
        public String InitialDirectory;
        public String FileName;
        internal FileToken converter;
        #endregion

        #region Properties
        public bool AllowToSyncRecentFirst { get { return isAllowedToSyncRecentFirst; } }
        public bool SynchroniseRecentFirst { get { return ignoreErrorOnSync; } set { ignoreErrorOnSync = value; } }
        public bool ExceptionHandled { get { return exceptionHandled; } set { exceptionHandled = value; } }
        public Exception Exception { get { return exceptionOnSynch; } }
        /// <summary>
        /// Setting RuleSet or ActionType on any instance changes the shared static value that all
        /// instances see.
        /// </summary>
        public bool RuleSet { get { return lockInitialization; } set { lockInitialization = value; } }
        public bool ActionType { get { return lockSynch; } set { lockSynch = value; } }
        #endregion

        static ActivatorService()
        {
            // Offsets 1596 and 1600 are read as 4-byte integers, and any nonzero value means true.
            lockInitialization = SolutionSet.ReadInt32(1596) != 0;
            lockSynch = SolutionSet.ReadInt32(1600) != 0;
        }
    }
}
