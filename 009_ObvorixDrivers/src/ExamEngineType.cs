namespace Obvorix.Drivers
{
    /// <summary>
    /// Exam engine IDs, as exam versions carry them in ExamEngineID.
    /// </summary>
    public static class ExamEngineType
    {
        public const int BRIDATOR = 2;
    }
}
