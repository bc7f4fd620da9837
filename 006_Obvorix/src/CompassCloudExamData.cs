/// <summary>
/// Check result for a machine: flag, exam ID and delivery URL.
/// </summary>
public class CompassCloudExamData
{
    public bool IsCompassCloud { get; set; }
    public int CandidateExamId { get; set; }
    public string DeliveryUrl { get; set; }
    public string AutodeskVersion { get; set; }
}
