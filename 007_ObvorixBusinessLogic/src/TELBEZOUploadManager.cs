using System.IO.Compression;
using ExamDeliveryLib;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.Common.Data;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Single shared instance. The wait delegates and the UploadExam flag are static, so every
    /// caller sees the same values.
    /// </summary>
    public sealed class TELBEZOUploadManager
    {
        #region Declerations
        public delegate bool UploadWaitDelegate();
        public delegate bool UploadWaitCloseDelegate(object state);

        /// <summary>
        /// This class never assigns these delegates, so they stay null until a caller sets them.
        /// </summary>
        public static UploadWaitDelegate UploadWait { get; set; }
        public static UploadWaitCloseDelegate UploadWaitClose { get; set; }


        // Declare storage for upload file extension and description as constants
        public const string UploadFileExtension = ".cuf";
        private const string ExamZipFileExtension = ".zip";

        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(TELBEZOUploadManager));

        #endregion

        #region Constructors

        private static readonly TELBEZOUploadManager _Instance = new TELBEZOUploadManager();

        private TELBEZOUploadManager()
        {
            
        }
        #endregion

        public static TELBEZOUploadManager Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Is exam attached
        /// </summary>
        public static bool UploadExam { set; get; }

    }
}
