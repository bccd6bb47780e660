/*
 * Picks the notification message class for a device report by the id of its first notification, so
 * callers get a typed subclass wherever one is listed.
 */
using System;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
	internal static class NotificationMessageFactory
	{
		public static NotificationMessage CreateNotificationMessage(Device device)
		{
			// A null or empty notification list cannot be classified, so the method throws instead
			// of guessing.
			if (device.Notifications == null || device.Notifications.Count < 1)
			{
				throw new InvalidOperationException("Invalid notification message.");
			}

			var notificationId = device.Notifications[0].ID;
			// Only the first notification decides the type. Ids without a case here still produce
			// a plain NotificationMessage instead of failing.
			switch ((ENotificationType)notificationId)
			{
				case ENotificationType.PowerUp:
					return new PowerUpNotificationMessage(device);
				case ENotificationType.NodeFlashed:
					return new NodeFlashedNotificationMessage(device);
				case ENotificationType.FlashProcessCompleted:
					return new FlashProcessCompletedNotificationMessage(device);
				case ENotificationType.ConfigurationChanged:
					return new ConfigurationChangedNotificationMessage(device);
				case ENotificationType.SDCardStatusChanged:
					return new SDCardStatusChangedNotificationMessage(device);
				case ENotificationType.RAMStatusChanged:
					return new RAMStatusChangedNotificationMessage(device);
				case ENotificationType.InputVoltageStatusChanged:
					return new InputVoltageStatusChangedNotificationMessage(device);
				case ENotificationType.SystemTemperatureStatusChanged:
					return new SystemTemperatureStatusChangedNotificationMessage(device);
				default:
					return new NotificationMessage(device);
			}
		}
	}
}
