/*
 * Contract for a push-notification backend, covering log levels, registration, tag sending,
 * fetching and deleting, pause forwarding, id requests and received-notification events; every
 * member returns void.
 */
using System.Collections;
using System.Collections.Generic;

public interface OneSignalPlatform {
	void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
	void RegisterForPushNotifications();
	void SendTag (string tagName, string tagValue);
	void SendTags (IDictionary<string, string> tags) ;	
	void GetTags ();
	void DeleteTag (string key);	
	void DeleteTags (IList<string> keys);
	void OnApplicationPause (bool paused);
	void IdsAvailable ();
	void FireNotificationReceivedEvent (string jsonString, OneSignal.NotificationReceived notificationReceived);
}
