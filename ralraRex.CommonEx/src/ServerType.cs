namespace ralraRex.CommonEx
{
	/// <summary>
	/// Which database MultiServerBL runs a command on: the local one of the workstation, the
	/// server's (central) one, or both. The callers name the databases in several ways; each
	/// name below stands for one of them.
	/// </summary>
	public enum ServerType
	{
		/// <summary>The workstation's database (MultiServerBL.ClientConnectionString).</summary>
		Local = 0,
		LocalASA = Local,
		Arm = Local,
		Host = Local,
		Within = Local,
		Stock = Local,

		/// <summary>The server's database (MultiServerBL.ServerConnectionString).</summary>
		Server = 1,
		Central = Server,
		Remote = Server,
		RemoteASA = Server,
		ArmServer = Server,
		Regional = Server,
		RetailShadow = Server,
		InputDb = Server,
		ExternalFarmNet = Server,
		ITCServer = Server,
		StockRobotServer = Server,
		APTEKAONLINE = Server,
		prinoTo2 = Server,

		/// <summary>The server's database, then the workstation's.</summary>
		Both = 2,
		LocalAndMaster = Both
	}
}
