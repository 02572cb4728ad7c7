/*
 * Builds an account record from a deserialized tree node and compares accounts by Id alone. Create
 * reads the id, email and selected user, then an optional users node that may hold a dictionary, a
 * list or both, and turns each entry into a UserInfo. Equals, GetHashCode and both operators look
 * only at Id, so two accounts with the same Id but different emails count as equal.
 */
using System.Linq;
using System.Collections.Generic;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Info
{
	public class AccountInfo
	{
		public readonly int Id;

		public string Email { get; set; }

		public int SelectedUserId { get; set; }

		public List<UserInfo> Users { get; private set; }

		public bool HaveUsers {
			get { return Users != null && Users.Count > 0; }
		}

		private AccountInfo (int id)
		{ 
			Id = id;
			// -1 marks no selected user on a fresh instance, but Create always replaces it with
			// the value read from the node.
			SelectedUserId = -1;
		}

		public static AccountInfo Create (TreeNode amf)
		{
            Logs.Add("AccountInfo: ", amf, LoggerLevel.INFO);
            var id = TreeNodeHelper.ExtractInt(amf, "id", 0);
			AccountInfo info = new AccountInfo(id);
			info.Email = TreeNodeHelper.ExtractString(amf, "email", string.Empty);
			info.SelectedUserId = TreeNodeHelper.ExtractInt(amf, "selectedUserId", 0);
			var usersNode = TreeNodeHelper.ExtractNode(amf, "users", null);

			// Users stays null when the node has no "users" entry, which is why HaveUsers and
			// ToString check for null.
			if (usersNode != null) {
				var users = new List<UserInfo>();

				if (usersNode.DictionaryValue != null)
					foreach (var pair in usersNode.DictionaryValue)
						users.Add(UserInfo.Create(pair.Value));

				// Entries from the dictionary come first, then those from the list, all in the
				// same list.
				if (usersNode.ListValue != null)
					foreach (var node in usersNode.ListValue)
						users.Add(UserInfo.Create(node));
				
				info.Users = users;
			}
			return info;
		}

        public override bool Equals(object obj)
        {
            return Equals(obj as AccountInfo);
        }

		public bool Equals (AccountInfo other)
		{
			return other != null && Id == other.Id;
		}

        public override int GetHashCode()
        {
            return Id;
        }

		public static bool Equals (AccountInfo a, AccountInfo b)
		{
			// The casts to object compare references, which keeps the overloaded == from calling
			// back into this method.
			if ((object)a == (object)b)
				return true;
			if ((object)a == null || (object)b == null)
				return false;
			return a.Equals(b);
		}

		public static bool operator == (AccountInfo a, AccountInfo b)
		{
			return Equals(a, b);
		}

		public static bool operator != (AccountInfo a, AccountInfo b)
		{
			return !(a == b);
		}

		public override string ToString ()
		{
			var users = Users == null ? string.Empty : string.Join(",", Users.Select(user => user.ToString()).ToArray());
			return string.Format("[AccountInfo: Email = {0}, SelectedUserId = {1}, Users = {2}]", Email, SelectedUserId, users);
		}
	}
}
