/*
 * Holds a user record parsed from a TreeNode message: id, level, nickname and a login time stored
 * as a double. The private constructor makes Create the only way to build one from outside the
 * class. Identity, equality and hashing rest on Id alone.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Info
{
public class UserInfo
{
    public int Id { get; set; }
    public int Level { get; set; }
    public String Nick { get; set; }
    public double loginTime { get; set; }

    /// <summary>
    /// Id is given at construction from the message; Create fills the other properties afterwards.
    /// </summary>
    private UserInfo(int id)
    {
        Id = id;
    }

    public override string ToString()
    {
        return string.Format("[UserInfo: Id = {0}, Nick = {1}]", Id, Nick);
    }

    public static UserInfo Create(TreeNode amf)
    {
        Logs.Add("UserInfo",amf,LoggerLevel.INFO);
        UserInfo userInfo = new UserInfo(TreeNodeHelper.ExtractInt(amf, "id"));
        userInfo.Level = TreeNodeHelper.ExtractInt(amf, "level");
        userInfo.Nick = TreeNodeHelper.ExtractString(amf, "nick");
        userInfo.loginTime = TreeNodeHelper.ExtractDouble(amf, "loginTime");
        return userInfo;
    }

    public override bool Equals(object obj)
    {
        return Equals((UserInfo)obj);
    }

    public bool Equals(UserInfo other)
    {
        // Users are equal when their Id values match; a null other never matches.
        return other != null && Id == other.Id;
    }

    public override int GetHashCode()
    {
        // Returns Id itself, consistent with Equals comparing only Id; a user with id 42 hashes to
        // 42.
        return Id;
    }

    public static bool Equals(UserInfo a, UserInfo b)
    {
        // Two null references compare equal here; a null on only one side gives false.
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        if (((object)a == null) || ((object)b == null))
        {
            return false;
        }
        return a.Equals(b);
    }

    public static bool operator ==(UserInfo a, UserInfo b)
    {
        return Equals(a, b);
    }

    public static bool operator !=(UserInfo a, UserInfo b)
    {
        return !(a == b);
    }
}
}
