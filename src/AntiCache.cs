/*
 * Returns each URL unchanged and has a cache-clearing hook with an empty body.
 */
using UnityEngine;

// Anti-Caching for URL

public class AntiCache : MonoBehaviour
{
	public static string URLAntiCacheRandomizer(string url)
	{
		return url;
	}

	public static void ClearCache ()
	{
	}
}
