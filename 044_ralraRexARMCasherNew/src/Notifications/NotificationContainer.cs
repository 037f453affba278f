/*
 * Pairs a notification with its form. Born and KeepOnIdle are copied so NotificationManager can
 * reset them when idle ends without changing the Notification.
 */
using System;

namespace ralraRex.ARMCasherNew.Notifications
{
	internal class NotificationContainer
	{
		public FrmNotification Form
		{
			get;
			private set;
		}

		public Notification Notification
		{
			get;
			private set;
		}

		public DateTime Born
		{
			get;
			set;
		}

		public bool KeepOnIdle
		{
			get;
			set;
		}

		public NotificationContainer(FrmNotification form, Notification notification)
		{
			Form = form;
			Notification = notification;
			Born = DateTime.Now;
			KeepOnIdle = notification.KeepOnIdle;
		}
	}
}
