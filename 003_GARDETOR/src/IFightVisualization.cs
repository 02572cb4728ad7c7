/// <summary>
/// Fight visualization contract; none of its three methods take arguments or return values.
/// </summary>
public interface IFightVisualization
{
	void Initialize();

	void StartShow();

	void Clear();
}
