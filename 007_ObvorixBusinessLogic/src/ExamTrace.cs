/*
 * Marks host drivers with a next command and passes them to ApiServerHost.SaveStartDriver.
 * AddExams and AreExamsAvailable run the same scan over DriverManager's drivers, queueing
 * AreExamsAvailable only for drivers that run a process and hold at least one available exam.
 * IsExamAvailable applies that test to one host, while StartExam queues StartAnExam with no test.
 */
using Obvorix.Common;
using Obvorix.Data.Enums;
using Obvorix.Drivers;
using log4net;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Hold all traceable Exam Engine events. 
    /// </summary>
    public static class ExamTrace
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(ExamTrace));

        /// <summary>
        /// Update drivers with available exams.
        /// </summary>
        public static void AddExams()
        {
            // The loop variable is dynamic, so RunProcess, ExamsAvailable and NextCommand are
            // bound at runtime, and a driver without them throws then.
            foreach (dynamic item in DriverManager.Instance.Drivers)
                if (item.RunProcess && item.ExamsAvailable != null && item.ExamsAvailable.Exams.Count > 0)
                {
                    item.NextCommand = DriverFunction.AreExamsAvailable;
                    ApiServerHost.SaveStartDriver(item);
                }
        }
        /// <summary>
        /// Update drivers with available exams.
        /// </summary>
        public static void AreExamsAvailable()
        {
            foreach (dynamic item in DriverManager.Instance.Drivers)
                if (item.RunProcess && item.ExamsAvailable != null && item.ExamsAvailable.Exams.Count > 0)
                {
                    item.NextCommand = DriverFunction.AreExamsAvailable;
                    ApiServerHost.SaveStartDriver(item);
                }
        }
        /// <summary>
        /// Update driver with new available.
        /// </summary>
        public static void IsExamAvailable(HostDriver host)
        {
            // The && chain short-circuits, so Count is read only once ExamsAvailable is known to
            // be non-null.
            if (host.RunProcess && host.ExamsAvailable != null && host.ExamsAvailable.Exams.Count > 0)
            {
                Log.Info("Running " + host.DriverName + " AreExamsAvailable call for cleanup.");
                host.NextCommand = DriverFunction.AreExamsAvailable;
                ApiServerHost.SaveStartDriver(host, DriverFunction.AreExamsAvailable);
            }
        }
        /// <summary>
        /// Send Exam Start to drivers.
        /// </summary>
        public static void StartExam(HostDriver host)
        {
            // Unlike the other methods, this does not check RunProcess or exam count first.
            host.NextCommand = DriverFunction.StartAnExam;
            ApiServerHost.SaveStartDriver(host, host.NextCommand);
        }
    }
}
