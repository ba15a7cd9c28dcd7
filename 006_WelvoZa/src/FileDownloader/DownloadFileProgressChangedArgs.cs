using System;
using System.ComponentModel;

namespace FileDownloader
{
    public class DownloadFileProgressChangedArgs : ProgressChangedEventArgs
    {
        #region Properties

        /// <summary>
        /// Gets how many bytes has recieved
        /// </summary>
        public Int64 BytesReceived { get; private set; }

        /// <summary>
        /// Gets the size of the file that is been downloaded
        /// </summary>
        public Int64 TotalBytesToReceive { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// progressPercentage is taken as given, not derived from the byte counts; for example, 512
        /// of 2048 bytes would be 25. UserState is always null.
        /// </summary>
        public DownloadFileProgressChangedArgs(int progressPercentage, Int64 bytesReceived, Int64 totalBytesToReceive)
            : base(progressPercentage, null)
        {
            this.BytesReceived = bytesReceived;
            this.TotalBytesToReceive = totalBytesToReceive;
        }

        #endregion
    }
}
