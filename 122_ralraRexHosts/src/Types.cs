using System;

using ralraRex.MetaData;

namespace ralraRex.Hosts
{
	public delegate void RemotingOperationDelegate();

	public interface IAppSettings
	{
		string[] Keys { get; }
		string GetValue(string key);
		void SetValue(string key, string value);
		void DeleteKey(string key);
	}

	public interface IHost
	{
		void Connect(IHostClient client);
		void Disconnect(IHostClient client);
		/// <summary>
		/// Mirrors MarshalByRefObject's method, so a remoting host can control its lease lifetime.
		/// </summary>
		object InitializeLifetimeService();
		string Id { get; }
		void CheckConnection(IHostClient client);
	}

	public enum BusyStatus
	{
		UpdatesJobStandBy,
		Busy,
		Free,

		/// <summary>
		/// Состояние еще не известно: клиент удаленного управления до первого сообщения сервера.
		/// </summary>
		Unknown,

		// Синонимы окна сервера обновлений: ожидает выполнения, выполняется, свободен.
		AwaitExecution = UpdatesJobStandBy,
		InProgress = Busy,
		Idle = Free,
		None = Free
	}

	/// <summary>
	/// Older client kinds; the service roles are not split into client and service here.
	/// </summary>
	public enum ClientType
	{
		prinoTo2,
		DownloadManager,
		UpdateServer,
		ARM,
		ReplicationApp,
		ReplicationTransportApp,
		ReplicationTransportAppEx,
        BackupAgent,
        F3TailKIZClient,
        F3TailKIZServer,
		// Used by the update server (204).
		ChildDoorCore,
		Core,
		Data,
		Metadata,
		PriceListUpdateServer,
		StockRobot,
		SyteTor,
		WebDesigner
	}

	/// <summary>
	/// Second-generation client kinds, used by IUpdateHostClient2, where managers and agents are
	/// listed separately as client and service.
	/// </summary>
	public enum ClientType2
	{
		prinoTo2,
		ARM,
		DownloadManagerClient,
		DownloadManagerService,
		UpdateServerClient,
		BackupAgentClient,
		BackupAgentService,
		ReplicationApp,
		ReplicationTransportApp,
		ReplicationTransportAppEx,
        F3TailKIZClient,
        F3TailKIZServer,
		// Used by the update server (204).
		AdminTools,
		AutoPilot,
		BackupAgent,
		BackupAgentConfigurator,
		Cashier3,
		Client,
		Common,
		Core,
		Data,
		DocumentServer,
		DownloadManager,
		DownloadManagerConfigurator,
		F3TAIL,
		Fr,
		FrHost,
		Host,
		KonturMarketHost,
		MetaData,
		New,
		PriceListUpdateServer,
		RemoteControl,
		ReplicationCore,
		ReplicationTransport,
		ReplicationTransportEx,
		Server,
		Service,
		StockRobot,
		StockRobotHost,
		SyteTor,
		UpdateServer,
		UpdateServerConfigurator,
		WebDesigner,
		// Names the download manager (084, 085) gives its kinds: the tray program, the service and
		// the settings program.
		DownloadService = DownloadManager,
		DownloadService2 = DownloadManagerService,
		ralraRex_DownloadManager_Service = DownloadManagerService,
		DownloadManagerSettings = DownloadManagerConfigurator
	}

	public enum VersionedPathType
	{
		Update,
		Patch,
		// Used by the update server (204).
		Base,
		Common,
		Revision,
		Version
	}

	public enum VersionedPathEntry
	{
		File,
		Dir,
		// Names the update server (204) uses for File and Dir.
		FileName = File,
		DirPath = Dir
	}

	/// <summary>
	/// Kinds of update folders; beyond the client kinds, it also covers scripts and replicas.
	/// </summary>
	public enum UpdateDir
	{
		Client,
		ARM,
		DownloadManager,
		DownloadManagerService,
		Server,
		UpdateServerService,
		BackupAgent,
		BackupAgentService,
		ReplicationApp,
		ReplicationTransportApp,
		ReplicationTransportAppEx,
		Script,
		Replica,
		F3TailKIZClient,
        F3TailKIZServer,
		// Used by the update server (204).
		Common,
		OnAutoPilot,
		OnClient,
		OnCommon,
		OnDistrib,
		OnFrApp,
		OnFrHost,
		OnHost,
		OnKonturMarketHost,
		OnNew,
		OnPostman,
		OnRemoteControl,
		OnReplDistrib,
		OnServer,
		OnService,
		OnStockRobotHost
	}

	public enum UpdateNotifyEvent
	{
		Start,
		Finish,
		Error,
		Progress,
		FinishError,
		// Used by the update server (204).
		CheckFinished,
		DeleteOldSuccess,
		OldVersionDeletedSuccess,
		StateChanged,
		UpdateErrorEnded,
		UpdateFinished,
		UpdateProblemOccured,
		UpdateStarted,
		UpdateStatusNotify,
		UpdateSuccessEnded,
		UploadVersionSuccess,
		VersionDataChangedSuccess
	}
	public enum UpdateProgressState
	{
		Start,
		Progress,
		Stop,
		// Used by the update server (204).
		Complete,
		CompleteWithError,
		InProgress
	}

	#region Event args

	public enum CustomMessageType
	{ 
		Warning,
		Info,
		Error
	}
	public delegate void CustomMessageHandler(CustomMessageArgs e);
	#endregion

    /// <summary>
	/// Способы сопоставления серии мед препарата
	/// для строки накладной на расход
	/// </summary>
	public enum MovementGKAction
	{
        /// <summary>
        /// Привязывать-не отвязывать
        /// </summary>
        [EnumDescription("Привязывать-не отвязывать")]
		Bind,

        /// <summary>
        /// Привязывать-отвязывать
        /// </summary>
        [EnumDescription("Привязывать-отвязывать")]
		BindUnbind
	}

	/// <summary>
	/// Способ формирования документа расход по заказу 
	/// </summary>
	public enum DocumentOnBasisOrders
	{
		/// <summary>
		/// Счёт и Расходная накладная
		/// </summary>
        [EnumDescription("Счёт и Расходная накладная")]
        BillAndInvoiceOut,

		/// <summary>
		/// Перемещение между подразделениями
		/// </summary>
        [EnumDescription("Перемещение между подразделениями")]
		InterfirmMoving
	}
}
