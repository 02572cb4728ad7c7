/// <summary>
/// Represents interface for new feature StaticDataCache
/// You can implement IOwnerCacheElement. StaticDataCache will find element and
/// must call OnCacheRetain() in bind ownerClass for additional customize if
/// element is IOwnerCacheElement  
/// </summary>
public interface IOwnerCacheElement
{
	/// <summary>
	/// This method calls in binding ownerClass. This is just a chance to do some work that need
	/// </summary>
	void OnCacheRetain();
}
