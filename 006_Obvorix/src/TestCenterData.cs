/// <summary>
/// Test-center lookup result; its three nullable fields can be left without a value.
/// </summary>
public class TestCenterData
{
    public string TCID { get; set; }
    public string TCCID { get; set; }
    public string TCNM { get; set; }

    public string ExamSeriesCode { get; set; }

    public bool? DirectToBRIDATOR { get; set; }

    public int? ExamProductId { get; set; }
    public int? LabManagerProgramId { get; set; }
}
