/*
 * Fronts one exam session. StartExam stores the start data, runs the system health check, then
 * builds an ExamProcessor and hands control to it. GetResult reuses that processor, or builds a
 * fresh one from an exam id when none exists yet. The processor field is the state the two share,
 * so results read after StartExam come from the same processor.
 */
using log4net;
using Obvorix.Driver.Data.Api;
using System;
using Newtonsoft.Json;

namespace Obvorix.Driver.BusinessLogic
{
    public class ExamDriver
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ExamDriver));

        private ExamProcessor _examProc;

        public ExamStartData StartExamData
        {
            get;
            set;
        }


        public void StartExam(ExamStartData startExamData)
        {

            this.StartExamData = startExamData;

            Log.Info("Preparing to Start Exam");

            Log.Info("Initializing HealthCheck");
            if (!HealthCheck())
            {
                return;
            }
            Log.Info("HealthCheck Successful");

            Log.Info("Initializing Exam Processor");
            _examProc = new ExamProcessor(startExamData);
            Log.Info("Exam Processor Successful");

            Log.Info("Initializing Start Exam");
            // This blocks until the exam's browser session ends, because ExamProcessor.StartExam
            // waits on ChromeFinishedEvent, so the next log line marks the end of the exam rather
            // than its launch.
            this._examProc.StartExam();
            Log.Info("Exam Started Successfully");

        }

        public ExamResultData GetResult(object clientExamId)
        {
            Log.Info("Beginning Get Result");
            if (this._examProc == null)
            {
                // An id that does not parse becomes 0: for example "abc" yields CandidateExamID 0,
                // and the new processor's constructor then points logging at the folder for exam
                // 0.
                int.TryParse(clientExamId.ToString(), out int clientExamIdInt);
                _examProc = new ExamProcessor(new ExamStartData{ CandidateExamID = clientExamIdInt });
            }
            Log.Info("Finished Getting Result");
            return this._examProc.GetResult();
        }
        
        public void CleanupExam(int candidateExamId)
        {
            ExamManager.DeleteExam(candidateExamId);
        }

        public static bool IsExamAvailable(string examId)
        {
            return ExamProcessor.IsExamAvailable(examId);
        }

        public bool HealthCheck()
        {
            Log.Info("Preparing to Check Driver Health");

            bool healthy = true;
            if (!SystemHealth.HealthCheck())
            {
                // A failed check always throws, with SystemHealth.SystemIssues as the message, so
                // this method only ever returns true.
                var ex = new ApplicationException(SystemHealth.SystemIssues);
                Log.Error(JsonConvert.SerializeObject(ex, Formatting.Indented));
                healthy = false;
                throw ex;
            }
            Log.Info("Driver Health Checked");

            return healthy;

        }


    }

}
