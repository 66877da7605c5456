using System;
using UnityEngine;

namespace pririto.plugins
{
	/// <summary>
	/// Schedules the game's local notifications on the device's notification service. The player's
	/// switches (one master switch and one per type) are kept in PlayerPrefs and default to on.
	/// Times are UTC. NotificationType.ALL stands for every type.
	/// </summary>
	public static class LocalNotificationsPlugin
	{
		private const string ENABLED_KEY = "local_notifications_enabled";
		private const string TYPE_ENABLED_KEY = "local_notifications_enabled_";

		private static string gameName = string.Empty;

		public static void Initialize(string gameName, bool clear)
		{
			LocalNotificationsPlugin.gameName = gameName;
			if (clear)
			{
				Clear();
			}
		}

		/// <summary>
		/// Removes the notifications already delivered and the badge. Scheduled ones stay.
		/// </summary>
		public static void Clear()
		{
			DeviceNotifications.ClearDelivered();
		}

		/// <summary>
		/// Several notifications of one type can be pending at once. Nothing is scheduled while the
		/// type or all notifications are switched off, or when the time has already passed. Without a
		/// title the game's name is used, without a message the type's own text.
		/// </summary>
		public static void PostNotification(NotificationType type, DateTime fireUtc, string title = null, string message = null)
		{
			if (!NotificationsEnabled() || !TypeEnabled(type))
			{
				Debug.Log("LocalNotificationsPlugin: " + type + " is switched off, not scheduled");
				return;
			}
			if (fireUtc <= DateTime.UtcNow)
			{
				return;
			}

			if (string.IsNullOrEmpty(title))
			{
				title = DefaultTitle();
			}
			if (string.IsNullOrEmpty(message))
			{
				message = DefaultMessage(type);
			}
			DeviceNotifications.Schedule((int)type, fireUtc, title, message);
		}

		/// <summary>
		/// Cancels every scheduled notification of the type.
		/// </summary>
		public static void KillNotification(NotificationType type)
		{
			if (type == NotificationType.ALL)
			{
				foreach (NotificationType each in Enum.GetValues(typeof(NotificationType)))
				{
					DeviceNotifications.Cancel((int)each);
				}
				return;
			}
			DeviceNotifications.Cancel((int)type);
		}

		public static void EnableNotifications()
		{
			PlayerPrefs.SetInt(ENABLED_KEY, 1);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Switching everything off also cancels what is already scheduled.
		/// </summary>
		public static void DisableNotifications()
		{
			PlayerPrefs.SetInt(ENABLED_KEY, 0);
			PlayerPrefs.Save();
			KillNotification(NotificationType.ALL);
		}

		public static void EnableNotification(NotificationType type)
		{
			SetTypeEnabled(type, true);
		}

		/// <summary>
		/// Switching a type off also cancels what is already scheduled for it.
		/// </summary>
		public static void DisableNotification(NotificationType type)
		{
			SetTypeEnabled(type, false);
			KillNotification(type);
		}

		/// <summary>
		/// The type's own switch; for ALL, whether everything is on (AllOn).
		/// </summary>
		public static bool IsNotificationEnabled(NotificationType type)
		{
			if (type == NotificationType.ALL)
			{
				return AllOn();
			}
			return TypeEnabled(type);
		}

		/// <summary>
		/// True when the master switch and every type's switch are on.
		/// </summary>
		public static bool AllOn()
		{
			if (!NotificationsEnabled())
			{
				return false;
			}
			foreach (NotificationType each in Enum.GetValues(typeof(NotificationType)))
			{
				if (each != NotificationType.ALL && !TypeEnabled(each))
				{
					return false;
				}
			}
			return true;
		}

		private static bool NotificationsEnabled()
		{
			return PlayerPrefs.GetInt(ENABLED_KEY, 1) == 1;
		}

		private static bool TypeEnabled(NotificationType type)
		{
			return PlayerPrefs.GetInt(TYPE_ENABLED_KEY + type, 1) == 1;
		}

		private static void SetTypeEnabled(NotificationType type, bool isEnabled)
		{
			if (type == NotificationType.ALL)
			{
				foreach (NotificationType each in Enum.GetValues(typeof(NotificationType)))
				{
					if (each != NotificationType.ALL)
					{
						PlayerPrefs.SetInt(TYPE_ENABLED_KEY + each, isEnabled ? 1 : 0);
					}
				}
			}
			else
			{
				PlayerPrefs.SetInt(TYPE_ENABLED_KEY + type, isEnabled ? 1 : 0);
			}
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The game's name, as DefaultDataHandler keeps it for the notifications; the name given to
		/// Initialize while no data handler exists.
		/// </summary>
		private static string DefaultTitle()
		{
			if (App.DataHandler != null)
			{
				return App.DataHandler.GameName();
			}
			return gameName;
		}

		private static string DefaultMessage(NotificationType type)
		{
			switch (type)
			{
			case NotificationType.BONUS_CREDITS:
				return "Your bonus credits are ready to collect!";
			case NotificationType.COUPON_EXPIRATION:
				return "Your coupon is about to expire. Use it before it's gone!";
			case NotificationType.NEW_SCRAPBOOK:
				return "A new scrapbook is waiting for you!";
			case NotificationType.EGG_HATCH:
				return "Your egg is about to hatch!";
			case NotificationType.BRIBE_CYCLE:
				return "Your VIP gift is ready!";
			case NotificationType.HAPPY_HOUR:
				return "A new Happy Hour has started!";
			default:
				return "Come back and play!";
			}
		}
	}
}
