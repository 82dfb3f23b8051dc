/*
 * Event data pairing an HTTP web request with the exception raised while processing it; neither
 * can be replaced through the public properties after construction.
 */
namespace CytaTro.KeePass
{
    using System;
    using System.Net;

    sealed class OptionsQueue : EventArgs
    {
        #region Variables
        internal HttpWebRequest request;
        internal Exception exceptionOnProcess;
        #endregion

        #region Constructors

        internal OptionsQueue(HttpWebRequest request, Exception exceptionOnProcess)
        {
            this.request = request;
            this.exceptionOnProcess = exceptionOnProcess;
        }
        #endregion

        #region Properties
        public HttpWebRequest Request { get { return request; } }
        public Exception Exception { get { return exceptionOnProcess; } }
        #endregion
    }
}
