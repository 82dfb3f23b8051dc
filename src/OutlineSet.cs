namespace CytaTro.KeePass
{
    using System;

    /// <summary>
    /// Event data carrying a Forecast flag and the exception raised while it was computed.
    /// </summary>
    sealed class OutlineSet : EventArgs
    {
        #region Variables
        internal bool meteo;
        internal Exception exceptionOnProcess;
        #endregion

        #region Constructors

        /// <summary>
        /// Both values are stored as given, with no check on either.
        /// </summary>
        public OutlineSet(bool meteo, Exception exceptionOnProcess)
        {
            this.meteo = meteo;
            this.exceptionOnProcess = exceptionOnProcess;
        }
        #endregion

        #region Properties
        public bool Forecast { get { return meteo; } }
        public Exception Exception { get { return exceptionOnProcess; } }
        #endregion
    }
}
