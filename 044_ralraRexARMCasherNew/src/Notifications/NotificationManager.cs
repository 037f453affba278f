/*
 * Shows notification forms stacked upward from the bottom-right corner of the primary screen's
 * working area, with the newest at the bottom. A one-second timer re-lays the stack, closes forms
 * whose lifetime has run out, and stops once the list is empty. An application-wide mouse and
 * keyboard hook records user activity. After 30 seconds without any activity, notifications marked
 * KeepOnIdle stay open, and when activity resumes their lifetime restarts from that moment. All
 * list changes happen under _runLock.
 */
using Gma.System.MouseKeyHook;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Notifications
{
	internal class NotificationManager
	{
		private const int IdlePeriod = 30;

		private readonly object _runLock = new object();

		private Timer _timer;

		private Form _parentForm;

		private bool _isIdle;

		private DateTime _breakIdle;

		private DateTime _lastUserActivity;

		private IKeyboardMouseEvents _globalHook;

		private List<NotificationContainer> _notifications = new List<NotificationContainer>();

		public NotificationManager(Form parentForm)
		{
			_parentForm = parentForm;
			_timer = new Timer();
			_timer.Interval = 1000;
			_timer.Tick += Timer_Tick;
			_globalHook = Hook.AppEvents();
			_globalHook.MouseDownExt += GlobalHook_AnyAcivity;
			_globalHook.MouseMove += GlobalHook_AnyAcivity;
			_globalHook.MouseWheelExt += GlobalHook_AnyAcivity;
			_globalHook.KeyPress += GlobalHook_AnyAcivity;
		}

		public void Notify(IEnumerable<Notification> notifications)
		{
			if (notifications == null)
			{
				throw new ArgumentNullException("notifications");
			}
			List<NotificationContainer> list = new List<NotificationContainer>();
			foreach (Notification notification in notifications)
			{
				FrmNotification frmNotification = new FrmNotification(notification)
				{
					Owner = _parentForm
				};
				NotificationContainer notificationContainer = new NotificationContainer(frmNotification, notification);
				notificationContainer.Form.FormClosed += NotificationForm_FormClosed;
				list.Add(notificationContainer);
			}
			// Forms of the same NotificationType that are already shown are closed first, and
			// their FormClosed handler removes and disposes them. New containers go to the front
			// of the list, so they are placed lowest.
			lock (_runLock)
			{
				foreach (Notification notification2 in notifications)
				{
					for (int i = 0; i < _notifications.Count; i++)
					{
						if (notification2.NotificationType == _notifications[i].Notification.NotificationType)
						{
							_notifications[i].Form.Close();
						}
					}
				}
				_notifications.InsertRange(0, list);
				UpdateNotificationsQueue();
			}
		}

		public void Notify(Notification notification)
		{
			Notify(new List<Notification>
			{
				notification
			});
		}

		private void NotificationForm_FormClosed(object sender, EventArgs e)
		{
			lock (_runLock)
			{
				if (_notifications.Any((NotificationContainer c) => c.Form == sender))
				{
					NotificationContainer notificationContainer = _notifications.Single((NotificationContainer c) => c.Form == sender);
					_notifications.Remove(notificationContainer);
					notificationContainer.Form.Dispose();
				}
			}
		}

		private void UpdateNotificationsQueue()
		{
			if (_notifications.Count > 0)
			{
				// Layout example: with a working-area bottom of 1040 and forms 100 high, the first
				// form's top is at 936 and the next at 832. Forms sit 4 pixels apart and 4 pixels
				// from the right edge.
				Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
				int bottom = workingArea.Bottom;
				int right = Screen.PrimaryScreen.WorkingArea.Right - 4;
				for (int i = 0; i < _notifications.Count; i++)
				{
					NotificationContainer notificationContainer = _notifications[i];
					FrmNotification form = notificationContainer.Form;
					// Once activity has resumed after this container was born, it stops being kept
					// on idle and its Born moves to the resume time. Example: born at 0 s, idle
					// from 31 s, user returns at 100 s. Born becomes 100 s, and a 10-second
					// lifetime ends at 110 s.
					if (notificationContainer.KeepOnIdle && _breakIdle > notificationContainer.Born)
					{
						notificationContainer.KeepOnIdle = false;
						notificationContainer.Born = _breakIdle;
					}
					if (IsAlive(notificationContainer))
					{
						form.SetDesktopLocation(right - form.Width, bottom - form.Height - 4);
						bottom -= form.Height + 4;
						if (form.Visible)
						{
							form.Refresh();
						}
						else
						{
							form.Show();
						}
					}
					else
					{
						_notifications.RemoveAt(i);
						form.Close();
						form.Dispose();
					}
				}
				if (!_timer.Enabled)
				{
					_timer.Start();
				}
			}
			else if (_timer.Enabled)
			{
				_timer.Stop();
			}
		}

		private bool IsAlive(NotificationContainer container)
		{
			if (container.KeepOnIdle && _isIdle)
			{
				return true;
			}
			// Otherwise a container lives while its age in seconds is below LifeTime.
			return (DateTime.Now - container.Born).TotalSeconds < (double)container.Notification.LifeTime;
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			// Before any activity is recorded, _lastUserActivity holds DateTime.MinValue, so the
			// first tick already counts as idle.
			if ((DateTime.Now - _lastUserActivity).TotalSeconds > 30.0)
			{
				_isIdle = true;
			}
			lock (_runLock)
			{
				UpdateNotificationsQueue();
			}
		}

		private void GlobalHook_AnyAcivity(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now;
			_lastUserActivity = now;
			if (_isIdle)
			{
				_isIdle = false;
				_breakIdle = now;
			}
		}

		~NotificationManager()
		{
			_globalHook.MouseDownExt -= GlobalHook_AnyAcivity;
			_globalHook.MouseMove -= GlobalHook_AnyAcivity;
			_globalHook.MouseWheelExt -= GlobalHook_AnyAcivity;
			_globalHook.KeyPress -= GlobalHook_AnyAcivity;
		}
	}
}
