/*
 * Holds the data for one pop-up notification: its type, text, item lines, colour and the display
 * options read by NotificationManager.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ralraRex.ARMCasherNew.Notifications
{
	public class Notification
	{
		public string Text
		{
			get;
			private set;
		}

		public IEnumerable<string> Items
		{
			get;
			private set;
		}

		public System.Guid NotificationType
		{
			get;
			private set;
		}

		public int LifeTime
		{
			get;
			set;
		}

		public bool KeepOnIdle
		{
			get;
			set;
		}

		public bool KillSiblings
		{
			get;
			set;
		}

		public Color BackColor
		{
			get;
			set;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so LifeTime starts at 10 and KillSiblings at
		/// true.
		/// </summary>
		public Notification(System.Guid notificationType, string text, IEnumerable<string> items, Color color)
			: this()
		{
			NotificationType = notificationType;
			Text = text;
			Items = items;
			BackColor = color;
		}

		public Notification(System.Guid notificationType, string text, IEnumerable<string> items, int lifeTime, bool keepOnIdle, Color color)
			: this(notificationType, text, items, color)
		{
			LifeTime = lifeTime;
			KeepOnIdle = keepOnIdle;
		}

		public Notification()
		{
			// NotificationManager compares LifeTime with elapsed seconds, so 10 means ten seconds.
			LifeTime = 10;
			KillSiblings = true;
		}
	}
}
