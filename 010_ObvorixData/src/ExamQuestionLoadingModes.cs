/*
 * Question loading order, Random or Sequential, with three further names that share those two
 * values.
 */
using System;

namespace Obvorix.Data
{
    public enum ExamQuestionLoadingModes
    {
        Random,

        Sequential,

        RandomQuestionLoading = Random,
        SequentialQuestionLoading = Sequential,
        Seqential = Sequential
    }
}
