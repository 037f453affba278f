/*
 * Serializable event-argument types passed between the update server and client, plus a helper
 * that puts a timestamp in front of a notification message. The update-plan classes form one chain
 * (plan, update available, notify administrator, plan error), so a handler that tests for a base
 * type also receives every type derived from it.
 */
using System;

namespace ralraRex.Hosts
{
	public static class NotifyUtils
	{
		/// <summary>
		/// Writes the date as two-digit day and month and four-digit year, then 24-hour time, all
		/// in brackets before the message.
		/// </summary>
		static string GetDatedMessage(DateTime date, string message)
		{
			return string.Format("[{0:dd.MM.yyyy HH:mm:ss}]: {1}", date, message);
		}

		/// <summary>
		/// An extension method, so any INotifyEventArgs can call e.GetDatedMessage().
		/// </summary>
		public static string GetDatedMessage(this INotifyEventArgs e)
		{
			return GetDatedMessage(e.Date, e.Message);
		}
	}

	[Serializable]
	public class ServerBusyStatusChangedEventArgs : ServerCommandEventArgs
	{
		public ServerBusyStatusChangedEventArgs(BusyStatus status)
			: base("Статус занятости сервера изменен")
		{
			Status = status;
		}

		BusyStatus _status;

		/// <summary>
		/// The setter is private, so the status is fixed when the object is built.
		/// </summary>
		public BusyStatus Status
		{
			get { return _status; }
			private set { _status = value; }
		}
	}

	[Serializable]
	public class ServerCommandDisconnectSafeEventArgs : ServerCommandEventArgs
	{
		public ServerCommandDisconnectSafeEventArgs()
			: base("Необходимо завершить операции и отсоединиться от сервера обновления, завершить работу или перейти в автономный режим")
		{
		}
	}

	/// <summary>
	/// Abstract, so only the derived classes are raised. Unlike Status above, these properties have
	/// public setters and can change after construction.
	/// </summary>
	[Serializable]
	public abstract class ServerCommandUpdatePlanEventArgs : ServerCommandEventArgs
	{
		DateTime _criticalDate;
		string _updateDescription;
		string _updateVersion;

		public DateTime CriticalDate
		{
			get { return _criticalDate; }
			set { _criticalDate = value; }
		}

		public string UpdateDescription
		{
			get { return _updateDescription; }
			set { _updateDescription = value; }
		}

		public string UpdateVersion
		{
			get { return _updateVersion; }
			set { _updateVersion = value; }
		}

		public ServerCommandUpdatePlanEventArgs(DateTime criticalDate, String version, String description)
			: base("План обнолвения")
		{
			CriticalDate = criticalDate;
			UpdateVersion = version;
			UpdateDescription = description;
		}
	}

	[Serializable]
	public class ServerCommandShowUpdateAvailableMessageEventArgs : ServerCommandUpdatePlanEventArgs
	{
		public ServerCommandShowUpdateAvailableMessageEventArgs(DateTime criticalDate, String version, String description)
			: base(criticalDate, version, description)
		{ }
	}

	[Serializable]
	public class ServerCommandShowUpdateProcessBeginEventArgs : ServerCommandEventArgs
	{
		public ServerCommandShowUpdateProcessBeginEventArgs(String message)
			: base(message)
		{ }
	}

	[Serializable]
	public class ServerCommandNotifyAdministratorEventArgs : ServerCommandShowUpdateAvailableMessageEventArgs
	{
		public ServerCommandNotifyAdministratorEventArgs(DateTime criticalDate, String version, String description)
			: base(criticalDate, version, description)
		{ }
	}

	/// <summary>
	/// ExceptionString is not a constructor argument, so it stays null until it is set.
	/// </summary>
	[Serializable]
	public class ServerCommandNotifyUpdatePlanError : ServerCommandNotifyAdministratorEventArgs
	{
		string _exceptionString;
		public ServerCommandNotifyUpdatePlanError(DateTime criticalDate, String version, String description)
			: base(criticalDate, version, description)
		{ }

		public string ExceptionString
		{
			get { return _exceptionString; }
			set { _exceptionString = value; }
		}

	}

	[Serializable]
	public class ServerCommandKizErrNotifyEventArgs : ServerCommandEventArgs
	{
		public ServerCommandKizErrNotifyEventArgs(String message)
			: base(message)
		{ }
	}

	/// <summary>
	/// The event type, message and format parameters go to the base class unchanged. This class
	/// adds only its constructors and serializability.
	/// </summary>
	[Serializable]
	public class UpdateClientNotifyEventArgs : UpdateNotifyEventArgs
	{
		public UpdateClientNotifyEventArgs(UpdateNotifyEvent eventType)
			: base(eventType)
		{ }

		public UpdateClientNotifyEventArgs(UpdateNotifyEvent eventType, String message, params Object[] parameters)
			: base(eventType, message, parameters)
		{ }
	}
}
