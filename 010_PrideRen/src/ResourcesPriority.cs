/// <summary>
/// Ascending request priorities, Low 0 to Critical 3; higher values start first.
/// </summary>
public enum ResourcesPriority {
    Low,
    Normal,
    High,
    Critical
}
