/// <summary>
/// One slot of ProfilePictureCache: the picture's URL, the loaded image and when it was last used.
/// A struct, so the cache's array holds its slots without creating them.
/// </summary>
public struct ProfilePictureCacheItem
{
	public string Name;
	public object Image;
	public int TimeStamp;
}
