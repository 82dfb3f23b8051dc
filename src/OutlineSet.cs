namespace CytaTro.KeePass
{
    using System;

    /// <summary>
    /// Event data carrying a Succeeded flag and the exception raised while it was computed.
    /// </summary>
    sealed class OutlineSet : EventArgs
    {
        #region Variables
        internal bool succeeded;
        internal Exception exceptionOnProcess;
        #endregion

        #region Constructors

        /// <summary>
        /// Both values are stored as given, with no check on either.
        /// </summary>
        public OutlineSet(bool succeeded, Exception exceptionOnProcess)
        {
            this.succeeded = succeeded;
            this.exceptionOnProcess = exceptionOnProcess;
        }
        #endregion

        #region Properties
        public bool Succeeded { get { return succeeded; } }
        public Exception Exception { get { return exceptionOnProcess; } }
        #endregion
    }
}
