/*
 * Declares remoting contracts and has no implementation. IUpdateHost extends IHost and serves two
 * generations of clients: IUpdateHostClient and IUpdateHostClient2. Both derive from IHostClient,
 * so a host can signal Disconnected to either one. The second generation is split into licensed,
 * download-manager and backup-agent variants. The remaining interfaces describe the recipe,
 * drugstore, contract and store services that those clients work with.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ralraRex.MetaData;
using ralraRex.TorviLor.Server;
using WrClientLib;

namespace ralraRex.Hosts
{
	public interface IUpdateFilesSource
	{
		string[] GetUpdateFiles();
	}

	public interface IHostClient
	{
		/// <summary>
		/// The parameters match the EventHandler signature, so this method can be attached directly
		/// to a disconnect event.
		/// </summary>
		void Disconnected(object sender, EventArgs e);
	}

	public interface IUpdateHost : IHost
	{
		/// <summary>
		/// There is one overload per client generation, and each takes that generation's client
		/// interface.
		/// </summary>
		string[] GetUpdateFiles(IUpdateHostClient client);
		string[] GetUpdateFiles2(IUpdateHostClient2 client);
		string[] UpdateProgress();

		string Ping();

		void BeginProcessUpdate();
	}

	public interface IUpdateHostClient : IHostClient
	{
		/// <summary>
		/// A first-generation client answers a server message with a Windows Forms DialogResult.
		/// The second-generation ServerMessage returns nothing.
		/// </summary>
		System.Windows.Forms.DialogResult ServerMessage(EventArgs e);
		ClientType ClientType { get; }
		VersionNumber Version { get; }
		bool HasLicense { get; }
		License License { get; }
		void ReplaceLicense(string fileName, License serverLicense);
	}

	public interface IUpdateHostClient2 : IHostClient
	{
		string ClientId { get; }
		VersionFile Version { get; }
		ClientType2 ClientType { get; }
		void ServerMessage(EventArgs e);
	}

	public interface ILicensedUpdateHostClient2 : IUpdateHostClient2, IHostClient
	{
		/// <summary>
		/// These are the same license members that IUpdateHostClient declares, added here to the
		/// second-generation contract.
		/// </summary>
		License License { get; }
		void ReplaceLicense(string fileName, License serverLicense);
	}

	public interface IDownloadManagerUpdateHostClient2 : IUpdateHostClient2, IHostClient
	{
		string[] ListContents(string url, string mask);
		Stream Download(string remoteUrl, string fileName);
		long Send(ISendProto proto, SendData data);
		void DeleteRemoteFile(string url, string fileName);
		void CreateRemoteFolder(string url, string folderName);
		/// <summary>
		/// The connector repeats part of ILgotaRecipeService's recipe calls. Its DelayRecipe has no
		/// contact argument.
		/// </summary>
		ILgotaRecipeServiceConnector GetLgotaRecipeServiceConnector();
		IRepService CreateRepService(string url, string user, string password);
	}

	public interface IBackupAgentUpdateHostClient2 : IUpdateHostClient2, IHostClient
	{
		string[] ConfiguredDatabases();
		/// <summary>
		/// The out parameters return the file name and its base part alongside the backup data
		/// stream.
		/// </summary>
		Stream Backup(MessageListener listener, string dbName, out string fileName, out string baseFileNamePart);
	}

	public interface ILgotaExchangeService
	{
		LgotaRecipeServiceSettings GetSettings();
		void Notify(string message, params object[] args);
	}

	public interface ILgotaDrugstoreService
	{
		/// <summary>
		/// Both loads take a long timestamp, and SetRemainStoreTs records a timestamp for each
		/// store id.
		/// </summary>
		string LoadRemain(long ts);
		string LoadShipment(long ts);
		string LoadReplicationInfo();
		void SetRemainStoreTs(long idStore, long ts);
		void SaveMedAppointments(string xml);
		void SaveMedAppointmentOuts(string xml);
		string LoadMedAppointments();
		void SetMedAppointmentOutsTs(long ts);
		long GetMedAppointmentsTs();
	}

	public interface ILgotaRecipeService
	{
		void UnReserveExpired();
		void ReserveDelayed();
		void Import(string seriaNumber, string s);
		void Reserve(string seriaNumber);
		void UnReserve(string seriaNumber);
		void DeleteLocalRecipe(string seriaNumber);
		LgotaRecipeStatus[] GetInfo(LgotaRecipeStatus[] recieved, bool includeChanged, DateTime lastExchangeDate, DateTime saleDate);
		LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate);
		void CreateRecipe(BarcodeRecipe recipe);
		string RecipeCheck(string seriaNumber, DateTime saleDate);
		void DelayRecipe(string seriaNumber, DateTime date, string contact);
		bool CanModifyRecipe(string seriaNumber);
		/// <summary>
		/// This property can be read and written, and GetInfo separately takes a lastExchangeDate
		/// argument.
		/// </summary>
		DateTime LastExchangeDate { get; set; }
		void ImportRecipeReestr(string s);
		LgotaRecipe[] RecipePatientRequest(LgotaRecipePatientParam patientParam);
		LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate);
	}

	public interface ILgotaRecipeServiceConnector
	{
		LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate);
		void CreateRecipe(BarcodeRecipe recipe);
		string RecipeCheck(string seriaNumber, DateTime saleDate);
		void DelayRecipe(string seriaNumber, DateTime date);
		bool CanModifyRecipe(string seriaNumber);
		LgotaRecipe[] RecipePatientRequest(LgotaRecipePatientParam patientParam);
		LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate);
	}

	public interface ILgotaContractService
	{
		void ImportGosContract(string s);
		void ImportContract(string s, Dictionary<Guid, long> esToIdGoods);
		void ImportProgram(string s);
		void ImportOrder(Guid idOrderGlobal, string s, Dictionary<Guid, long> esToIdGoods);
		void ReserveOrder(Guid idOrderGlobal);

		/// <summary>
		/// This timestamp property is settable, and GetOrderInfo takes its own timestamp argument.
		/// </summary>
		long OrderTimestamp { get; set; }
		LgotaOrderInfo[] GetOrderInfo(Guid[] received, long timestamp);

		/// <summary>
		/// This is the settable timestamp that goes with the document hash load and save.
		/// </summary>
		long DocumentCrcTimestamp { get; set; }

		LgotaContractServiceDocumentHash[] LoadDocumentHashes(long tmestamp);
		void SaveDocumentHashes(LgotaContractServiceDocumentHash[] documentHashes);
		void CalculateDocumentHashes();
	}
	
	public interface ITaltaliaStoreService
	{
		TorviLor[] GetChangedOrders();
		TaltaliaStorePriceList GetPriceList();
		TaltaliaStoreServiceSettings GetSettings();

		void Print(TorviLor order);
		void Save(TorviLor order);
		void UnReserveExpired();
		void SetPriceDate(DateTime priceDate, long ts);
		void SetOrdersDate(DateTime ordersCheckDate);
		void NotifyCrticalException();
		void Notify(string message);
		/// <summary>
		/// This overload works on a single id, while the parameterless UnReserveExpired takes no
		/// argument.
		/// </summary>
		void UnReserveExpired(long id);
	}
}
