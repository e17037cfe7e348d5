/*
 * Listener contract that raises events for opened local and remote notifications and exposes two
 * handlers for native notification data passed as a string, one for the foreground case and one
 * for the background case.
 */
using System;

namespace EasyMobile.Internal.Notifications
{
	internal delegate void NativeNotificationHandler(string data);

	internal interface INotificationListener
	{
		event Action<LocalNotification> LocalNotificationOpened;

		event Action<RemoteNotification> RemoteNotificationOpened;

		string Name { get; }

		NativeNotificationHandler NativeNotificationFromForegroundHandler { get; }

		NativeNotificationHandler NativeNotificationFromBackgroundHandler { get; }
	}
}
