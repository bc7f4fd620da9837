/*
 * Holds the QA overrides that DriverExamData reads; none of them take effect unless QAMode is
 * true.
 */
using Obvorix.Data.Enums;
using System;

namespace Obvorix.Data
{
    public sealed class QAConfigurationData
    {
        public QAConfigurationData()
        {
            QAMode = false;
            QALockdownEnabled = false;
            // Debug is the default here but applies only in QA mode. A seed of 0 tells
            // DriverExamData to pick a random seed.
            QADriverMode = DriverModes.Debug;
            QAExamQuestionLoadingMode = ExamQuestionLoadingModes.Random;
            QADriverRandomizationSeed = 0;
        }

        public bool QAMode { get; set; }

        public bool QALockdownEnabled { get; set; }

        public DriverModes QADriverMode { get; set; }

        public ExamQuestionLoadingModes QAExamQuestionLoadingMode { get; set; }

        public int QADriverRandomizationSeed { get; set; }
    }
}
