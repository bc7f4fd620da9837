namespace Obvorix.Data.Exams
{
  /// <summary>
  /// One exam series entry, with bridator code, title and active flag.
  /// </summary>
  public  class ActiveCompassExams
    {
        public int ExamSeriesId { get; set; }
        public bool Active { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
    }
}
