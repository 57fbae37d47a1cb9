using System.Collections.Generic;
using BestHTTP;

/// <summary>
/// Remembers the last request sent to each url with each body.
/// </summary>
public static class CacheManager
{
	static readonly Dictionary<string, HTTPRequest> cache = new Dictionary<string, HTTPRequest>();

	public static void AddResultCallIntoCache(ref string url, string body, HTTPRequest request)
	{
		cache[url + " " + body] = request;
	}
}
