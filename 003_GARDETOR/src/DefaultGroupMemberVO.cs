/*
 * Holds one group member's id, online flag and chat data. The member is built empty, from a server
 * TreeNode, or from the local user's data. Update re-reads a node into the same object.
 */
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;

public class DefaultGroupMemberVO
{
	[ValueObjectField("userMiniData")]
    public ChatDataVO chatData;

	public DefaultGroupMemberVO()
	{
		InitEmpty();
	}

	public DefaultGroupMemberVO(TreeNode model)
	{
		InitMember(model);
	}

	public DefaultGroupMemberVO(UserData userData)
	{
		if (userData != null)
		{
			InitSelf(userData);
		}
		else
		{
			InitEmpty();
		}
	}

	public virtual bool isLeader { get { return false; } }
	public int id { get; set; }
	public bool online { get; set; }
	public bool IsEmpty { get; protected set; }

	protected virtual void InitEmpty()
	{
		IsEmpty = true;
		// The id -1 marks the placeholder, and InitSelf uses it too.
		id = -1;
		chatData = new ChatDataVO();
	}

	public void Update(TreeNode model)
	{
		InitMember(model);
	}

	protected virtual void InitMember(TreeNode data)
	{
		// A missing node or dictionary returns without changes. After the TreeNode constructor
		// this leaves chatData null, which IsSelf reports as false. IsEmpty is not reset here.
		if (data == null || data.DictionaryValue == null) return;

		id = ElmenexHelpers.ExtractInt(data, "id", 0);
		online = ElmenexHelpers.ExtractBool(data, "online", false);
		TreeNode userNode = ElmenexHelpers.ExtractNode(data, "userMiniData", null);
		if (userNode != null)
		{
			chatData = GARDETOR.GOB.Codegen.ValueObjectSerializer.Deserialize<ChatDataVO>(userNode);
		}
		else
		{
			chatData = new ChatDataVO();
		}
	}

	protected virtual void InitSelf(UserData userData)
	{
		id = -1;
		chatData = new ChatDataVO(userData);
	}

	public bool IsSelf
	{
		get
		{
			return chatData != null ? chatData.IsSelf : false;
		}
	}
}
