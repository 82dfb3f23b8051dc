namespace CytaTro.KeePass
{
    using System;

    /// <summary>
    /// Event data for the credentials that open a database; a handler may change them, or set
    /// Cancel to stop asking.
    /// </summary>
    sealed class KeePassDocumentConverterEventArgs : EventArgs
    {
        #region Variables
        internal String filePath;
        internal String password;
        internal String keyFilePath;
        internal bool useWindowsAccount;
        internal bool cancel;
        #endregion

        #region Constructors

        internal KeePassDocumentConverterEventArgs(String filePath)
        {
            this.filePath = filePath;
        }
        #endregion

        #region Properties
        public String FilePath { get { return filePath; } }
        public String Password { get { return password; } set { password = value; } }
        public String KeyFilePath { get { return keyFilePath; } set { keyFilePath = value; } }
        public bool UseWindowsAccount { get { return useWindowsAccount; } set { useWindowsAccount = value; } }
        public bool Cancel { get { return cancel; } set { cancel = value; } }
        #endregion
    }
}
