/// <summary>
/// Named on/off setting with ID; booleans default false, strings empty.
/// </summary>
public class FeatureFlag
{
    public int FeatureFlagId { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public bool IsActive { get; set; }

    public bool IsClosed { get; set; }
}
