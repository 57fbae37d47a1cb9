using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Parameters of a GET request; ToString gives them as an escaped query string
/// ("name=value&amp;name=value").
/// </summary>
public class QueryStringParameters : Dictionary<string, string>
{
	public override string ToString()
	{
		return string.Join("&", this.Select(parameter => Uri.EscapeDataString(parameter.Key) + "=" + Uri.EscapeDataString(parameter.Value ?? string.Empty)));
	}
}
