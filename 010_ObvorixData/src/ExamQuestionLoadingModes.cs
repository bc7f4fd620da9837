using System;

namespace Obvorix.Data
{
    public enum ExamQuestionLoadingModes
    {
        Random,

        Sequential,
        Seqential = Sequential
    }
}
