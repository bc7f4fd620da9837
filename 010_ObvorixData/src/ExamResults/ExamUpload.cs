/*
 * Pairs a status with the upload session data that carries the exam response.
 */
namespace Obvorix.Data.ExamResults
{
    public class ExamUpload
    {
        public StatusInfo StatusInfo { get; set; }
        public UploadSession Data { get; set; }
    }
}
