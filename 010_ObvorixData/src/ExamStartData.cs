using System;
using System.Collections.Generic;
using System.IO;

namespace Obvorix.Data
{
    /// <summary>
    /// Launch parameters for one candidate's exam session. Unlike ExamConfigurationData, ExamID and
    /// ExamLevel are strings here and the QA options are flat fields.
    /// </summary>
    public class ExamStartData
    {
        /// <summary>
        /// Only the two survey lists get values: both start empty and never null. All other members
        /// keep their type defaults.
        /// </summary>
        public ExamStartData() : base()
        {

        }

        /// <summary>
        /// Gets or sets the exam ID.
        /// </summary>
        public string ExamID { get; set; }

        /// <summary>
        /// Gets or sets the exam form ID.
        /// </summary>
        public long ExamFormID { get; set; }

        /// <summary>
        /// Gets or sets the first name of the candidate.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name of the candidate.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the url/file path to the Exam Content.
        /// </summary>
        public string ExamContentPath { get; set; }

        /// <summary>
        /// Gets or sets the path to the sub-folder that is specific to this Driver.  Can be used to store custom content that is exclusive to this candidate/exam session.
        /// </summary>
        public string WorkingPath { get; set; }

        /// <summary>
        /// Gets or sets the url/file path to the Obvorix Exam Engine Data Path.  Normally this will be the same data path that all drivers could use.
        /// </summary>
        public string DataPath { get; set; }

        /// <summary>
        /// Gets or sets the file name of the Exam Form.
        /// </summary>
        public string ExamFormName { get; set; }

        /// <summary>
        /// Gets or sets the value of the current logging level.
        /// </summary>
        public int LoggingLevel { get; set; }

        /// <summary>
        /// Zero when not supplied.
        /// </summary>
        public int ExamVersionID { get; set; }

        /// <summary>
        /// Gets or sets the candidate exam id.
        /// </summary>
        public Int64 CandidateExamID { get; set; }

        /// <summary>
        /// Gets or sets the exam's exam level (study, practice, or certify)
        /// </summary>
        public string ExamLevel { get; set; }

        /// <summary>
        /// Gets or sets whether the exam is to be treated as a beta exam.
        /// </summary>
        public bool IsBetaExam { get; set; }

        /// <summary>
        /// Gets or sets whether or not this is a configuration scan of a PC.
        /// </summary>
        public bool IsConfigurationTest { get; set; }

        /// <summary>
        /// Gets or sets the number of times this exam was started (attempted).
        /// </summary>
        public int TimesStarted { get; set; }

        /// <summary>
        /// Gets or sets value indicated the language of the exam is taken in.
        /// This is a three letter country code.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the CandidateId.  This is the unique identifier that links candidates across all exams.
        /// </summary>
        public string CandidateID { get; set; }

        /// <summary>
        /// Gets or sets the Center Location.
        /// </summary>
        public string CenterLocation { get; set; }

        /// <summary>
        /// Gets or sets the Center ID (OrgUnitID).
        /// </summary>
        public int CenterID { get; set; }

        /// <summary>
        /// Gets or sets the IV (encoded string).
        /// </summary>
        public string IV { get; set; }

        /// <summary>
        /// Gets or sets whether the driver is being run in the QA mode.
        /// </summary>
        public bool QAMode { get; set; }

        /// <summary>
        /// Gets or sets if the driver should be running in secure lockdown mode (with limited UI capabilities.
        /// </summary>
        public bool QALockdownEnabled { get; set; }

        /// <summary>
        /// Gets if the driver is in debug mode or default mode.
        /// </summary>
        public bool QADriverMode
        {
            // Read-only. It always mirrors QAMode, so setting QAMode also switches this value.
            get
            {
                return this.QAMode;
            }
        }

        /// <summary>
        /// Gets or sets if question sequence in the driver should be sequential or random.
        /// </summary>
        public bool QAIsSequential { get; set; }

        /// <summary>
        /// Gets or sets a constant seed value to be used by the driver when randomizing presentation order of question.
        /// </summary>
        public int QARandomizationSeed { get; set; }

        /// <summary>
        /// Gets or sets whether this is a ada exam.
        /// </summary>
        public bool IsADAExam { get; set; }

        /// <summary>
        /// Gets or sets the multiplier to use in calculating extended time limits for candidates with learning disabilities.
        /// </summary>
        public double ADAMultiplier { get; set; }

        /// <summary>
        /// Gets or sets the name of the process that invokved.
        /// </summary>
        public string ProcessName { get; set; }

        /// <summary>
        /// Gets or sets the process arguments.
        /// </summary>
        public string ProcessArguments { get; set; }

        /// <summary>
        /// Gets or sets the full process name.
        /// </summary>
        public string FullProcessName { get; set; }

        /// <summary>
        /// Gets or sets the external program ID.
        /// </summary>
        public int? ExternalProgramID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether item level commenting is enabled for this exam
        /// </summary>
        public bool IsItemLevelCommentingEnabled { get; set; }

        /// <summary>
        /// Gets or sets the working directory for non-stage tool instances.
        /// </summary>
        public string DriverWorkingDirectory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the exam form is a survey instead of an exam. 
        /// </summary>
        public bool IsSurvey { get; set; }

        /// <summary>
        /// Gets or sets the pre-exam survey list.
        /// </summary>
        public List<string> PreExamSurvey { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the post-exam survey list.
        /// </summary>
        public List<string> PostExamSurvey { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets a value indicating whether the candidate should be pinged after exam completion
        /// </summary>
        public bool PingRequired { get; set; }

        /// <summary>
        /// Gets or sets a set of option flags for the exam.
        /// </summary>
        public long CompassOptions { get; set; }
    }
}
