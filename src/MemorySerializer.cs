/*
 * Event data pairing a process with the exception raised for it, plus a Retry flag that a handler
 * may change.
 */
namespace CytaTro.KeePass
{
    using System;

    sealed class MemorySerializer : EventArgs
    {
        #region Variables
        internal System.Diagnostics.Process process;
        internal Exception exception;
        internal bool retry;
        #endregion

        #region Constructors

        internal MemorySerializer(System.Diagnostics.Process process, Exception exception)
        {
            // Retry starts from the 4-byte integer at offset 1604 of the SolutionSet table and is
            // true when it is nonzero; this read also loads that table on first use.
            retry = SolutionSet.ReadInt32(1604) != 0;
            this.process = process;
            this.exception = exception;
        }
        #endregion

        #region Properties
        public System.Diagnostics.Process Process { get { return process; } }
        public Exception Exception { get { return exception; } }
        public bool Retry { get { return retry; } set { retry = value; } }
        #endregion
    }
}
