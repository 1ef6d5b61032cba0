// Stand-in for the Facebook Unity SDK (FB, FBResult, its delegates, Facebook.MiniJSON): no Facebook here; Init completes at once, and Login/AppRequest
// call back with the error "not signed in" unless the device has an account signed in (DeviceAccount): then Login logs it in and an invitation
// goes to its three friends (ids: its own + 1, 2, 3).
using System.Collections.Generic;
using System.Text.Json;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error) { Text = text; Error = error; }

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	const string NotSignedIn = "not signed in";

	static bool loggedIn;

	public static bool IsLoggedIn { get { return loggedIn; } }
	public static string UserId { get { return loggedIn ? DeviceAccount.Id : ""; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		loggedIn = DeviceAccount.Name != null;
		if (callback != null) callback(loggedIn ? new FBResult("{}", null) : new FBResult("", NotSignedIn));
	}

	public static void Logout() { loggedIn = false; }

	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		if (callback == null) return;
		if (!loggedIn) { callback(new FBResult("", NotSignedIn)); return; }
		ulong id = ulong.Parse(DeviceAccount.Id);
		callback(new FBResult("{\"request\":\"1\",\"to\":[\"" + (id + 1) + "\",\"" + (id + 2) + "\",\"" + (id + 3) + "\"]}", null));
	}
}

namespace Facebook.MiniJSON
{
	// MiniJSON's shapes: Dictionary<string, object>, List<object>, long, double, string, bool, null; null for text that is not JSON.
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (var doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var d = new Dictionary<string, object>();
					foreach (var p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
					return d;
				case JsonValueKind.Array:
					var l = new List<object>();
					foreach (var v in e.EnumerateArray()) l.Add(Convert(v));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
