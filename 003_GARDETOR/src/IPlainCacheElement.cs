/// <summary>
/// Represents interface for new feature StaticDataCache.
/// You can implement IPlainCacheElement. StaticDataCache will find element and perform additional
/// changes if element is IPlainCacheElement.
/// You can also overwrite Order property to customize the order of resources.
/// </summary>
public interface IPlainCacheElement
{
	/// <summary>
	/// If this property is true, then the object in sense of Retain/Release workvand automatically
	/// disappears from the cache if it is inactive (IsActive = false). It IsActive = true, after
	/// the release of object will be sdelet from the cache. All of these methods work only when
	/// Retain() and Release() callings take place. 
	/// </summary>
	bool IsActive { get; set; }

	/// <summary>
	/// This property provides resource order opportunity (ClearAll()). 
	/// </summary>
	int Order { get; }
}
