namespace CytaTro.KeePass
{
    using System;

    sealed class MemorySerializer : EventArgs
    {
        #region Variables
        /// <summary>
        /// Event data for a process and its exception; Retry starts from the packed table and
        /// handlers may change it.
        /// </summary>
        internal System.Diagnostics.Process plugInDeComposition;
        internal Exception plugInException;
        internal bool forwardAndBackwardDirections;
        #endregion

        #region Constructors

        internal MemorySerializer(System.Diagnostics.Process plugInDeComposition, Exception plugInException)
        {
            // Read on every construction: Retry defaults to true when the Int32 at offset 1604 is
            // non-zero.
            forwardAndBackwardDirections = SolutionSet.ReadInt32(1604) != 0;
            this.plugInDeComposition = plugInDeComposition;
            this.plugInException = plugInException;
        }
        #endregion

        #region Properties
        public System.Diagnostics.Process Process { get { return plugInDeComposition; } }
        public Exception Exception { get { return plugInException; } }
        public bool Retry { get { return forwardAndBackwardDirections; } set { forwardAndBackwardDirections = value; } }
        #endregion
    }
}
