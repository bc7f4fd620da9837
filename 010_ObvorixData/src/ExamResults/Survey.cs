namespace Obvorix.Data.ExamResults
{
    /// <summary>
    /// A survey with bridator items held untyped as an object.
    /// </summary>
    public class Survey
    {
        public string SurveyID { get; set; }
        public object SurveryItems { get; set; }
    }
}
