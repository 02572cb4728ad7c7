/// <summary>
/// Two friend permission levels; Admin is zero, so default(FriendsPermission) is Admin.
/// </summary>
public enum FriendsPermission
{
	Admin,
	User
}
