// Stand-in for the Flurry analytics helper: keeps the session key and the logged events in order
// ("name" or "name {k=v, k2=v2}") and prints each.
using System;
using System.Collections.Generic;

public static class FlurryHelper
{
	public static string SessionKey;
	public static List<string> Events = new List<string>();

	public static void StartSession(string key) { SessionKey = key; Console.WriteLine("Flurry: session " + key); }

	public static void LogEvent(string name) { Events.Add(name); Console.WriteLine("Flurry: " + name); }

	public static void LogEvent(string name, string[] keyValuePairs)
	{
		var kv = new List<string>();
		for (int i = 0; i + 1 < keyValuePairs.Length; i += 2) kv.Add(keyValuePairs[i] + "=" + keyValuePairs[i + 1]);
		LogEvent(name + " {" + string.Join(", ", kv) + "}");
	}
}
