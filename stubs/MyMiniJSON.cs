// Stand-in for the MiniJSON decoder: objects become Hashtable, arrays ArrayList, numbers double,
// plus string, bool and null; invalid JSON gives null. Parsed with System.Text.Json.
using System.Collections;
using System.Text.Json;

public static class MyMiniJSON
{
	public static object jsonDecode(string json)
	{
		try { using (var d = JsonDocument.Parse(json)) return Convert(d.RootElement); }
		catch (System.Exception) { return null; }
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var h = new Hashtable();
				foreach (var p in e.EnumerateObject()) h[p.Name] = Convert(p.Value);
				return h;
			case JsonValueKind.Array:
				var a = new ArrayList();
				foreach (var v in e.EnumerateArray()) a.Add(Convert(v));
				return a;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
