// Stand-in for the Android native plug-in (Google Play Games, local notifications, Google Play
// billing, sharing, immersive mode): no phone and no Google services here, so each part prints
// what the phone would show. Billing answers unpaid: only a test's own MarkPaid call pays a SKU.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SA_Singleton<T> where T : class, new()
{
	public static T Instance => SA_Instances.Get<T>();
	public static T instance => Instance;
}

static class SA_Instances
{
	static Dictionary<Type, object> all = new Dictionary<Type, object>();

	internal static T Get<T>() where T : class, new()
	{
		if (!all.TryGetValue(typeof(T), out object found)) all[typeof(T)] = found = new T();
		return (T)found;
	}
}

public class ImmersiveMode
{
	public static ImmersiveMode instance => SA_Singleton<ImmersiveMode>.Instance;

	public void EnableImmersiveMode() => Console.WriteLine("[android] immersive mode on");
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string subject) =>
		Console.WriteLine("[share] " + caption + ": " + message);

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) =>
		Console.WriteLine("[share] " + caption + ": " + message + " with a " + (texture.holdsScreen ? "" : "blank ") + texture.width + "x" + texture.height + " image, via " + packageNamePattern);
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
	public int code;
}

public class GooglePlayConnection
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	/// <summary>A local player is signed in at once.</summary>
	public void Connect()
	{
		Console.WriteLine("[play games] signed in");
		// The result comes at once and always succeeds with code 0, whereas the plug-in's
		// connection goes through Google Play services and can fail.
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = true });
	}
}

public class GooglePlayManager
{
	Dictionary<string, long> best = new Dictionary<string, long>();
	List<string> unlocked = new List<string>();

	public void SubmitScoreById(string leaderboardId, long score)
	{
		best[leaderboardId] = Math.Max(score, best.TryGetValue(leaderboardId, out long old) ? old : 0);
		Console.WriteLine("[play games] score " + score + " submitted to " + leaderboardId);
	}

	public void ShowLeaderBoardById(string leaderboardId) =>
		Console.WriteLine("[play games] leaderboard " + leaderboardId + ": best " + (best.TryGetValue(leaderboardId, out long score) ? score : 0));

	public void UnlockAchievementById(string achievementId)
	{
		if (unlocked.Contains(achievementId)) return;
		unlocked.Add(achievementId);
		Console.WriteLine("[play games] achievement unlocked: " + achievementId);
	}

	public void ShowAchievementsUI() => Console.WriteLine("[play games] achievements: " + string.Join(", ", unlocked));
}

public class LocalNotificationTemplate
{
	public int Id;
	public string Title, Message;
}

public class AndroidNotificationManager
{
	List<LocalNotificationTemplate> pending = new List<LocalNotificationTemplate>();

	/// <summary>The stand-in's own: the notification the app was started from (the player's --notification), -1 for none.</summary>
	public int LaunchNotificationId = -1;

	public event Action<int> OnNotificationIdLoaded;

	public void ShowToastNotification(string text, int duration) => Console.WriteLine("[toast] " + text);

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		LocalNotificationTemplate n = new LocalNotificationTemplate { Id = pending.Count + 1, Title = title, Message = message };
		pending.Add(n);
		// Nothing is scheduled with the system and the notification never fires; the delay is only
		// printed in whole hours, so 7199 seconds prints 1 h.
		Console.WriteLine("[notification] #" + n.Id + " \"" + title + ": " + message + "\" in " + seconds / 3600 + " h");
		return n.Id;
	}

	public List<LocalNotificationTemplate> LoadPendingNotifications(bool includeAll) => pending.ToList();

	public void LocadAppLaunchNotificationId() => OnNotificationIdLoaded?.Invoke(LaunchNotificationId);
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string SKU, Title, LocalizedPrice;
}

public class BillingResult
{
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	internal BillingResult(bool success, string message, string sku = null)
	{
		isSuccess = success;
		response = success ? 0 : 1;
		this.message = message;
		purchase = sku == null ? null : new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInventory
{
	internal List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	internal List<string> purchased = new List<string>();

	public List<GoogleProductTemplate> Products => products;
	public GoogleProductTemplate GetProductDetails(string sku) => products.FirstOrDefault(p => p.SKU == sku);
	public bool IsProductPurchased(string sku) => purchased.Contains(sku);
}

public class AndroidInAppPurchaseManager
{
	public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;

	List<string> added = new List<string>();
	List<string> paid = new List<string>();

	public AndroidInventory inventory { get; } = new AndroidInventory();
	public AndroidInventory Inventory => inventory;

	public void AddProduct(string sku) => added.Add(sku);

	/// <summary>
	/// The key is ignored and setup reports success at once, whereas Google Play billing uses that
	/// key to verify purchases.
	/// </summary>
	public void LoadStore(string base64Key) => ActionBillingSetupFinished?.Invoke(new BillingResult(true, "Billing set up"));

	/// <summary>There is no store here: each product has its SKU as title and no price.</summary>
	public void RetrieveProducDetails()
	{
		inventory.products = added.Select(s => new GoogleProductTemplate { SKU = s, Title = s, LocalizedPrice = string.Empty }).ToList();
		ActionRetrieveProducsFinished?.Invoke(new BillingResult(true, "Products retrieved"));
	}

	/// <summary>The stand-in's own, for tests only: the next purchase of this SKU is paid.</summary>
	public void MarkPaid(string sku) => paid.Add(sku);

	public void Purchase(string sku)
	{
		bool ok = paid.Remove(sku);
		if (ok) inventory.purchased.Add(sku);
		Console.WriteLine("[billing] " + sku + (ok ? ": paid" : ": not paid"));
		ActionProductPurchased?.Invoke(new BillingResult(ok, ok ? "Purchased" : "Not paid", sku));
	}

	public void Consume(string sku)
	{
		bool ok = inventory.purchased.Remove(sku);
		ActionProductConsumed?.Invoke(new BillingResult(ok, ok ? "Consumed" : "Not owned", sku));
	}
}
