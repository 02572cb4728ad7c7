/// <summary>
/// Friend action by int id; CanUse gives an error string through out.
/// </summary>
public interface IFriendAction
{
	bool CanUse(int id, out string error);
	void Perform(int id);
}
