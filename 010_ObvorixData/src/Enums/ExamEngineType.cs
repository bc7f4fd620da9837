namespace Obvorix.Data.Enums
{
    /// <summary>
    /// Exam engine IDs as ExamVersion.ExamEngineID holds them (the numbers of DriverManager.ExamEngineTypes).
    /// </summary>
    public static class ExamEngineType
    {
        public const int BRIDATOR = 2;
        public const int Ccna7 = 7;
        public const int WTD = 8;
    }
}
