using UnityEngine;

public class LocalNotifHandler : MonoBehaviour 
{
	void Start ()
	{
		var pendingNotifications = SA_Singleton<AndroidNotificationManager>.instance.LoadPendingNotifications (false);
		
		//register a handler called when the user has tapped notification and opened application
		SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded += OnNotificationIdLoaded; 
		
		//load notificatio id, if application was started using Notification bar
		SA_Singleton<AndroidNotificationManager>.instance.LocadAppLaunchNotificationId ();
		
		// Schedules only when none is pending, so relaunching does not stack reminders. 259200 s
		// is 72 h × 3600.
		if(pendingNotifications.Count == 0) {
			//schedul notification in 72 hour
			SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification ("Logo Quiz 2", "You get 50 coins, Play now", 259200); 
		}
	}
	
	private void OnNotificationIdLoaded(int notificationid) {
		// An id of -1 means the app was not opened from a notification; any other id credits 50
		// coins.
		if(notificationid != -1) {
			GlobalValue.AddCoin(50);
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 50" , 3);
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
