/*
 * Holds the entry data read from a TreeNode message: an id, an environment, a key, TCP and HTTP
 * endpoint strings and a nested ConfigInfo. Create is the only code here that fills it and marks
 * it non-empty. The endpoint strings are handed to ConnectionInfo parsers only when a connection
 * description is requested. Equality and hashing use Cid alone.
 */
using System;
using PrideRen.Net;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Info
{
public class EnterInfo 
{
    /// <summary>
    /// Stays false for instances made with new, since only Create sets it; IsNotEmpty uses it to
    /// tell a parsed instance from a default one.
    /// </summary>
    private bool _isNotEmpty = false;
    public String Cid { get; set; }
    public String Env { get; set; }
    public String Http { get; set; }
    public String Tcp { get; set; }
    public String Key { get; set; }
    public ConfigInfo configInfo { get; set; }

    public override string ToString()
    {
        return string.Format("[EnterInfo: Cid = {0}, Tcp = {1}, Env = {2}, Key = {3}]", Cid, Tcp, Env, Key);
    }

    public static EnterInfo Create(TreeNode amf)
    {
        Logs.Add("EnterInfo: ",amf,LoggerLevel.INFO);
        EnterInfo info = new EnterInfo();
        info.Cid = TreeNodeHelper.ExtractString(amf, "cid");
        TreeNode envNode = TreeNodeHelper.ExtractNode(amf, "env");
        // A double-typed env node is taken through its StringValue, any other node through
        // IntValue turned into text, so Env holds a string either way.
        if (envNode.NodeType == TreeNodeType.DOUBLE)
        {
            info.Env = envNode.StringValue;
        }
        else
        {
            info.Env = envNode.IntValue.ToString();
        }
        info.Key = TreeNodeHelper.ExtractString(amf, "key");
        info.Tcp = TreeNodeHelper.ExtractString(amf, "tcp");
        info.Http = TreeNodeHelper.ExtractString(amf, "http");
        // ConfigInfo is built from the same root node, not from a child node.
        info.configInfo = ConfigInfo.Create(amf);
        info._isNotEmpty = true;
        return info;
    }

    public bool IsNotEmpty()
    {
        return _isNotEmpty;
    }

    public ConnectionInfo GetSocketConnectionInfo()
    {
        return ConnectionInfo.ParseSocketInfo(Tcp);
    }

    public ConnectionInfo GetHttpConnectionInfo()
    {
        return ConnectionInfo.ParseHttpInfo(Http);
    }

    public override bool Equals(object obj)
    {
        return Equals((EnterInfo)obj);
    }

    public bool Equals(EnterInfo other)
    {
        // Equality compares Cid only, which keeps it consistent with GetHashCode.
        return Cid == (other != null ? other.Cid : null);
    }

    public override int GetHashCode()
    {
        return Cid.GetHashCode();
    }

    public static bool Equals(EnterInfo a, EnterInfo b)
    {
        // Reference and null cases are settled here before the instance method runs, so the == and
        // != operators accept null operands.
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

    public static bool operator ==(EnterInfo a, EnterInfo b)
    {
        return Equals(a, b);
    }

    public static bool operator !=(EnterInfo a, EnterInfo b)
    {
        return !(a == b);
    }
}
}
