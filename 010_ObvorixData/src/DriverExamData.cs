/*
 * Bundles the settings a driver gets for one exam session and derives its run-time behaviour from
 * them. When the QA settings have QAMode on, the derived properties take lockdown, driver mode,
 * question loading mode and randomization seed from QASettings. Otherwise they fall back to fixed
 * defaults or, for lockdown, to the exam level. The constructor gives every setting except
 * HostCallback a non-null default, so a new instance reads as a non-QA Certify exam.
 */
using Obvorix.Data.Enums;
using System;

namespace Obvorix.Data
{
    public sealed class DriverExamData
    {
        public IHostDriver HostCallback { get; set; }

        public QAConfigurationData QASettings { get; set; }

        public ExamConfigurationData ExamSettings { get; set; }

        public DriverEnvironments DriverEnvironment { get; set; }

        public string ExamContentPath { get; set; }

        public string WorkingPath { get; set; }

        public string LogPath { get; set; }

        public LoggingLevels LoggingLevel { get; set; }

        /// <summary>
        /// QA mode wins outright. Otherwise Study and Practice exams never lock down, while Certify
        /// and any other level still follow QALockdownEnabled. With the constructor defaults
        /// (QAMode false, Certify, QALockdownEnabled false) this returns false.
        /// </summary>
        public bool EnableLockdown
        {
            get
            {
                if ((QASettings != null) && QASettings.QAMode)
                {
                    return QASettings.QALockdownEnabled;
                }
                else
                {
                    if (ExamSettings != null)
                    {
                        switch (ExamSettings.ExamLevel)
                        {
                            case ExamLevels.Study:
                                return false;
                            case ExamLevels.Practice:
                                return false;
                            case ExamLevels.Certify:
                                return QASettings.QALockdownEnabled;
                        }
                    }
                    return QASettings.QALockdownEnabled;
                }
            }
        }

        public DriverModes DriverMode
        {
            get
            {
                if ((QASettings != null) && QASettings.QAMode)
                {
                    return QASettings.QADriverMode;
                }
                else
                {
                    return DriverModes.Default;
                }
            }
        }

        public ExamQuestionLoadingModes ExamQuestionLoadingMode
        {
            get
            {
                if ((QASettings != null) && QASettings.QAMode)
                {
                    return QASettings.QAExamQuestionLoadingMode;
                }
                else
                {
                    return ExamQuestionLoadingModes.Random;
                }
            }
        }

        /// <summary>
        /// A QA seed is used only when QA mode is on and the seed is above zero, so a seed of 0 or
        /// below means random. Each read without such a seed builds a new Random and returns a
        /// fresh value, so read it once and keep it if the same order is needed again.
        /// </summary>
        public int DriverRandomizationSeed
        {
            get
            {
                if ((QASettings != null) && QASettings.QAMode && QASettings.QADriverRandomizationSeed > 0)
                {
                    return QASettings.QADriverRandomizationSeed;
                }
                else
                {
                    return new Random().Next();
                }
            }
        }

        public DriverExamData()
        {
            HostCallback = null;
            QASettings = new QAConfigurationData();
            ExamSettings = new ExamConfigurationData();
            DriverEnvironment = DriverEnvironments.TestCenterDesktop;
            WorkingPath = "";
            ExamContentPath = "";
            LoggingLevel = LoggingLevels.Standard;
            LogPath = "";
        }
    }
}
