/// <summary>
/// Exam-complete request body; all strings except MachineName start empty.
/// </summary>
public class CompassCloudExamCompleteData
{
    public string MachineName { get; set; }
    public string Symlink { get; set; } = string.Empty;
    public string UseExamHubInd { get; set; } = string.Empty;
    public string ResultUrl { get; set; } = string.Empty;
}
