/// <summary>
/// Friend action values, paired with the keys for the action, the friend's user id and the friend
/// count.
/// </summary>
public static class FriendManagementActions
{
    public const string ADD = "add";
    public const string REMOVE = "remove";
    public const string INVITE = "invite";
    public const string IGNORE = "ignore";
}

public static class FriendManagementAttributes
{
    public const string ACTION = "action";
    public const string FRIEND_USER_ID = "friend_user_id";
    public const string FRIEND_COUNT = "friend_count";
}
