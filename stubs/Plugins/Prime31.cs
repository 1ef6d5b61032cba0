// Stand-in for the Prime31 plug-ins (Google IAB billing, Play Game Services, P31 Utils): billing answers UNPAID (not supported, empty inventory, every purchase and consume fails, none can succeed) and Play Game Services answer "not signed in" unless the device has an account signed in (DeviceAccount: it is the player; achievements unlocked or shown are logged); each answer arrives as the plug-in's event on the next frame, as a native plug-in's would.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	/// <summary>
	/// These are never set in this stub, so a GooglePurchase would carry null ids and the default
	/// state Purchased.
	/// </summary>
	public string productId { get; private set; }
	public string developerPayload { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }
}

public class GoogleSkuInfo { }

public static class GoogleIAB
{
	const string NotSupported = "billing not supported";

	public static void init(string publicKey) { P31Events.Post(() => GoogleIABManager.BillingNotSupported(NotSupported)); }

	/// <summary>
	/// The flag is ignored here; no signature is ever checked.
	/// </summary>
	public static void setAutoVerifySignatures(bool shouldVerify) { }

	// Nothing was ever bought, so the inventory is empty.
	public static void queryInventory(string[] skus)
	{
		P31Events.Post(() => GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		P31Events.Post(() => GoogleIABManager.PurchaseFailed(NotSupported + ": " + sku + " not bought"));
	}

	public static void consumeProduct(string sku) { consumeProducts(new[] { sku }); }

	public static void consumeProducts(string[] skus)
	{
		P31Events.Post(() => GoogleIABManager.ConsumePurchaseFailed("nothing to consume: " + string.Join(",", skus)));
	}

	public static void unbindService() { }
}

public static class GoogleIABManager
{
	/// <summary>
	/// This stub raises only billingNotSupportedEvent, queryInventorySucceededEvent,
	/// purchaseFailedEvent and consumePurchaseFailedEvent; the other five events never fire.
	/// </summary>
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingNotSupported(string error) { if (billingNotSupportedEvent != null) billingNotSupportedEvent(error); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void ConsumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public class GPGPlayerInfo
{
	public string playerId = "";
}

public static class PlayGameServices
{
	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }

	public static void enableDebugLog(bool shouldEnable) { }

	public static bool isSignedIn() { return DeviceAccount.Name != null; }

	public static void authenticate()
	{
		if (isSignedIn()) { string id = getLocalPlayerInfo().playerId; P31Events.Post(() => GPGManager.AuthenticationSucceeded(id)); }
		else P31Events.Post(() => GPGManager.AuthenticationFailed("not signed in"));
	}

	/// <summary>
	/// This does nothing here: DeviceAccount.Name is kept, so isSignedIn stays true afterwards and
	/// userSignedOutEvent never fires, unlike the plug-in's real sign-out.
	/// </summary>
	public static void signOut() { }

	public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo { playerId = isSignedIn() ? "g" + DeviceAccount.Id : "" }; }

	public static void showAchievements() { Debug.Log("PlayGameServices: would show the achievements of " + DeviceAccount.Name); }

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { Debug.Log("PlayGameServices: achievement unlocked " + achievementId); }

	/// <summary>
	/// The score is dropped here, without even a log line.
	/// </summary>
	public static void submitScore(string leaderboardId, long score) { }
}

public static class GPGManager
{
	/// <summary>
	/// This stub only ever raises the first two of these events.
	/// </summary>
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action<string> profileImageLoadedAtPathEvent;
	public static event Action<string> finishedSharingEvent;
	public static event Action userSignedOutEvent;

	internal static void AuthenticationSucceeded(string playerId) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); }
	internal static void AuthenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			var list = obj as IEnumerable;
			if (list == null || obj is string) { Debug.Log(obj); return; }
			var items = new List<string>();
			foreach (var o in list) items.Add(o == null ? "null" : o.ToString());
			Debug.Log("[" + string.Join(", ", items) + "]");
		}
	}
}

// Runs the plug-in answers queued in one frame on the next (one object, kept across levels).
sealed class P31Events : MonoBehaviour
{
	static P31Events instance;
	static readonly Queue<Action> pending = new Queue<Action>();

	public static void Post(Action answer)
	{
		if (instance == null)
		{
			pending.Clear(); // answers meant for a scene that is gone (EngineHost.Reset)
			var go = new GameObject("Prime31Events");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<P31Events>();
		}
		pending.Enqueue(answer);
	}

	void Update()
	{
		for (int n = pending.Count; n > 0; --n) pending.Dequeue()();
	}
}
