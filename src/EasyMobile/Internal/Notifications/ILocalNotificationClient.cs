/*
 * Internal contract for scheduling, listing and cancelling local notifications by string id. Init
 * takes settings and a listener, and IsInitialized reports whether that step has happened. A
 * notification can be scheduled at a fixed time, after a delay, or after a delay with a repeat;
 * pending requests arrive through a callback.
 */
using System;

namespace EasyMobile.Internal.Notifications
{
	internal interface ILocalNotificationClient
	{
		void Init(NotificationsSettings settings, INotificationListener listener);

		bool IsInitialized();

		void ScheduleLocalNotification(string id, DateTime triggerDate, NotificationContent content);

		void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content);

		void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content, NotificationRepeat repeat);

		void GetPendingLocalNotifications(Action<NotificationRequest[]> callback);

		void CancelPendingLocalNotification(string id);

		void CancelAllPendingLocalNotifications();

		void RemoveAllDeliveredNotifications();
	}
}
