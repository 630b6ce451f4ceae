/*
 * Keeps up to 200 downloaded profile-picture textures keyed by the caller's URL string, evicting
 * the least recently used, and fills a destination texture from the cache or from a web request. A
 * shared counter stamps each slot on lookup hits and additions.
 */
using UnityEngine;
using System;


class ProfilePictureCache
{
	const int CacheSize = 200;

    static ProfilePictureCacheItem[] CacheData = new ProfilePictureCacheItem[CacheSize];

	static int LastTimeStamp = 0;

	private ProfilePictureCache()
	{
		LastTimeStamp = 0;
		for(int i=0;i<CacheSize;i++)
		{
			CacheData[i].Name =string.Empty;
			CacheData[i].Image = null;
			CacheData[i].TimeStamp = 0;
		}
	}

    public static object RetrieveFromCache(string profilePictureURL)
    {
		for(int i=0;i<CacheSize;i++)
		{	
			if (profilePictureURL == CacheData[i].Name)
			{
				++LastTimeStamp;
				CacheData[i].TimeStamp = LastTimeStamp;
				return CacheData[i].Image;
			}
		}

		return null;
    }
	public static object AddToCache(string profilePictureURL,object obj)
	{
		int index = 0;
		// Strict < keeps the lowest index among equal stamps; with stamps {3, 0, 5}, slot 1 is
		// overwritten.
		int minTimestamp = CacheData[index].TimeStamp;
		for(int i=0;i<CacheSize;i++)
		{
			if (CacheData[i].TimeStamp < minTimestamp) 
			{
				minTimestamp = CacheData[i].TimeStamp;
				index = i;
			}
		}

		++LastTimeStamp;
		CacheData[index].Name = profilePictureURL;
		CacheData[index].Image = obj;
		CacheData[index].TimeStamp = LastTimeStamp;
			
		return CacheData[index].Image;
	}

    public static string FullURL(string url)
    {
        // Anything not starting with "http" in any letter case is treated as an id and expanded to
        // a picture URL.
        if (url.ToLower().StartsWith("http"))
        {
            return url;
        }
        return "https://graph.facebook.com/" + url + "/picture?type=normal";
	}

    public static void UpdateAndCacheProfilePicture ( string profilePictureURL, Texture2D destination )
    {
        object image = RetrieveFromCache(profilePictureURL);
		
		if  ( image != null )
        {
			Texture2D cached = image as Texture2D;
			if (destination != null && cached != null)
			{
				// Pixels are copied by re-encoding to PNG, so the destination stays a separate
				// texture.
				destination.LoadImage(cached.EncodeToPNG());
			}
		}
        else
        {
			WwwHandler.GetNonSslRequest<Texture2D> (
                FullURL(profilePictureURL),
                (obj, isError) =>
                {
                    if (!isError && obj != null)
                    {
                        // Only successful, non-null results are cached under the unexpanded key,
                        // so a failed download is retried on the next call.
                        AddToCache(profilePictureURL, obj);
                        if (destination != null) destination.LoadImage((obj as Texture2D).EncodeToPNG());
                    }
                },
                null,
                null);
		}
	}
}
