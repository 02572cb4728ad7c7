using System.Linq;

using evbenia;

using Interlace.Amf;

/// <summary>
/// Base for clan window content; keeps a link back to the owning window.
/// </summary>
public class ClanContentWrapper : NeoContentWrapper 
{

	public ClanContentWrapper ()
	{

	}

	/// <summary>
	/// Null until Bind is called; UnBind leaves it unchanged.
	/// </summary>
	public ClansWindow Parent { get; private set; }
	
	//- Bind wrapper to parent
	public void Bind(ClansWindow parent)
	{
		Parent = parent;
	}
	
	//- Unbind wrapper from parent
	public void UnBind()
	{
	}
}
